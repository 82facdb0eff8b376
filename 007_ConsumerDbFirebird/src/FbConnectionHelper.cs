/*
 * Tests Firebird connections and assembles a checked connection for the rest of the program. Every
 * TestarConexao overload reduces its inputs to a connection string and ends in the string
 * overload. That overload opens and closes a real connection and turns any exception into a failed
 * response instead of throwing. VerificarTipoInstanciaFirebirdInstalada probes both instances in
 * turn. GetConnection loads the environment, refreshes the service status when needed, builds the
 * connection string and tests it, and returns the connection info whether or not the test
 * succeeded.
 */
using Consumer.Db.Firebird.FireBirdv2;
using FirebirdSql.Data.FirebirdClient;
using Consumer.CommonObjects.Responses;
using System;
using System.Data.SqlClient;
using System.Data.Common;
using Consumer.Utils.Extensions.Responses;

namespace Consumer.Db.Firebird
{
    public static class FbConnectionHelper
    {
        public static IExecutionResponse TestarConexao(string conexao)
        {
            try
            {
                // This clears every connection pool in the process, not only this string's, so the
                // test opens a fresh physical connection instead of reusing a pooled one.
                FbConnection.ClearAllPools();

                DbConnection connection = new FbConnection(conexao);
                // Open throws on a wrong host, port, password or database path; the catch below
                // turns that into a failed response carrying the exception.
                connection.Open();
                connection.Close();

                return new ExecutionResponse(true, "Conexão estabelecida com sucesso!");
            }
            catch (Exception e)
            {
                return new ExecutionResponse(e, "Ocorreu um erro ao testar a conexão.");
            }

        }

        /// <summary>
        /// Builds a SYSDBA connection string for CONSUMER.FDB under path. Default uses FbPass on
        /// port 3050, and any other instance uses FbPassFirebirdConsumer on port 3059. For example,
        /// host "srv" with path "C:\Dados" gives Database=C:\Dados\CONSUMER.FDB.
        /// </summary>
        public static IExecutionResponse TestarConexao(string host, string path, InstanciasFirebird instanciaFirebird)
        {
            string connectionString;
            if (instanciaFirebird == InstanciasFirebird.Default)
            {
                connectionString = "Server=" + host + ";User=SYSDBA;Password=" + FbConstantes.FbPass + ";Port=" + FbConstantes.PortaFirebirdDefault + "; Database=" + path + "\\CONSUMER.FDB";
            }
            else
            {
                connectionString = "Server=" + host + ";User=SYSDBA;Password=" + FbConstantes.FbPassFirebirdConsumer + ";Port=" + FbConstantes.PortaFirebirdConsumer + "; Database=" + path + "\\CONSUMER.FDB";
            }

            return TestarConexao(connectionString);
        }

        public static IExecutionResponse TestarConexao(FbInstance instance, FbSettings settings, FbServiceStatus status)
        {
            return TestarConexao(FbConnectionBuilder.GetConnectionString(instance, settings));
        }

        public static IExecutionResponse TestarConexao(FbEnvironment env)
        {
            return TestarConexao(FbConnectionBuilder.GetConnectionString(env.Instance, env.Settings));
        }

        /// <summary>
        /// Verifica o tipo de instalação firebird definida no settings
        /// </summary>
        /// <returns>Instância encontrada, ou resposta sem sucesso quando nenhuma instalação é encontrada</returns>
        public static SingleResponse<InstanciasFirebird> VerificarTipoInstanciaFirebirdInstalada(FbSettings settings)
        {
            SingleResponse<InstanciasFirebird> response;
            // Both probes always run; if both succeed, the later FirebirdConsumer assignment
            // overwrites Default.
            InstanciasFirebird? instancia = null;

            // ENVIRONMENT DEFAULT
            IExecutionResponse responseEnv = TestarConexao(settings.NomeServer, settings.PathServer, InstanciasFirebird.Default);
            if (responseEnv.Success)
            {
                instancia = InstanciasFirebird.Default;
            }


            // ENVIRONMENT FirebirdConsumer
            responseEnv = TestarConexao(settings.NomeServer, settings.PathServer, InstanciasFirebird.FirebirdConsumer);
            if (responseEnv.Success)
            {
                instancia = InstanciasFirebird.FirebirdConsumer;
            }

            // MONTA RETORNO
            if (instancia == null)
            {
                response = new SingleResponse<InstanciasFirebird>(false, "Nenhuma instalação encontrada");
            }
            else
            {
                response = new SingleResponse<InstanciasFirebird>(instancia.Value);
            }

            return response;
        }

        public static SingleResponse<FbConnectionInfo> GetConnection(bool entity, bool usePool)
        {
            //*** carrega environment
            var responseEnv = FbConfigHelper.RetornarAmbiente(true, usePool);
            // If the environment can't be loaded, its failure is converted and returned with no
            // connection info.
            if (!responseEnv.Success)
            {
                return responseEnv.ToSingleResponse<FbConnectionInfo>();
            }

            var connectionInfo = new FbConnectionInfo() { Environment = responseEnv.Model };

            //*** carrega parametros do firebird
            bool carregarParametrosStatusFirebirdServer = FireBirdv2.ConnectionFirebirdHelper.VerificarServicoFirebird(connectionInfo.Environment.Instance, connectionInfo.Environment.Status);
            // The status is reloaded when VerificarServicoFirebird asks for it, for example when
            // no status has been loaded yet.
            if (carregarParametrosStatusFirebirdServer)
            {
                var responseStatus = FireBirdv2.ConnectionFirebirdHelper.CarregarParametrosStatusFirebirdServer(connectionInfo.Environment.Instance, connectionInfo.Environment.Settings, null);
                if (!responseStatus.Success)
                {
                    return responseStatus.ToSingleResponse<FbConnectionInfo>();
                }
                // Replaces the environment's status so that the connection string and later
                // callers see the current service state.
                connectionInfo.Environment.Status = responseStatus.Model;
            }

            //*** montando a conexão
            connectionInfo.ConnectionString = FireBirdv2.FbConnectionBuilder.GetConnectionString(connectionInfo.Environment);

            // VERIFICAR CONEXÃO COM FIREBIRD CONFIGURADO
            var response = TestarConexao(connectionInfo.ConnectionString).ToSingleResponse<FbConnectionInfo>();

            // The model is set after the conversion, so callers get the connection info even when
            // the test failed and must check Success before using it.
            response.Model = connectionInfo;
            return response;
        }
    }


}
