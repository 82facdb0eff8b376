using System;
using System.IO;
using System.Linq;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using Consumer.Common;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Responses;
using Consumer.CommonObjects;
using System.Data;
using Consumer.CommonObjects.Responses;
using FirebirdSql.Data.FirebirdClient;

namespace Consumer.Db.Firebird.FireBirdv2
{
    /// <summary>
    /// Classe temporária para agrupar os métodos estáticos.
    /// A ideia é transitar aos poucos para esse novo padrão.
    /// </summary>
    public class FbConfigHelper
    {
        #region Métodos Públicos

        /// <summary>
        /// Grava no arquivo de configuração o tipo de build selecionado para efetuar a conexão com o servidor firebird e em o status de firewall para esta máquina.
        /// </summary>
        public static IExecutionResponse AlterarArquivoVersao(String tipoBuild, String firewallVerificado, InstanciasFirebird tipoServidorFirebird = InstanciasFirebird.Default)
        {
            // Failures are returned in the response rather than thrown, so callers must check it;
            // a failed write may leave the previous file in place or a partial one.
            try
            {
                //Memória
                DataSet dataSet = new DataSet("version");
                // The table name and the column names are the contract with
                // CriarFbInstanceInternal, which reads "Instance" and optionally
                // "InstanciaFirebird"; renaming any of them breaks reading the file back.
                DataTable dataTable = new DataTable("version");
                dataTable.Columns.Add("Instance", typeof(String));
                dataTable.Columns.Add("Firewall", typeof(String));
                dataTable.Columns.Add("InstanciaFirebird", typeof(string));
                // The instance is stored by enum name, so renaming an InstanciasFirebird member
                // makes existing files unreadable by ToEnum.
                dataTable.Rows.Add(tipoBuild, firewallVerificado, tipoServidorFirebird.ToString());
                dataSet.Tables.Add(dataTable);

                //Arquivo
                dataSet.WriteXml(PathHelper.ArquivoConfigServidor);

                return new ExecutionResponse(true, "Configurações atualizadas com sucesso.");
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Grava no arquivo de configuração o tipo de build selecionado para efetuar a conexão com o servidor firebird e em o status de firewall para esta máquina.
        /// </summary>
        public static IExecutionResponse AlterarArquivoVersao(TipoBuildEnum tipoBuild, String firewallVerificado, InstanciasFirebird tipoServidorFirebird = InstanciasFirebird.Default)
        {
            // An enum value outside the three cases leaves this null, and a null Instance is
            // written; reading it back then fails with "Tipo de Build não identificado."
            String strTipoBuild = null;

            //Trocamos o tipo do dado para melhor facilidade de comparação do programa.
            switch (tipoBuild)
            {
                // The letters must stay in step with the switch in CriarFbInstanceInternal.
                // Server-side network is stored as "C" and client-side network as "S", and the
                // reader maps them back the same way.
                case TipoBuildEnum.BuildLocalCliente:
                    strTipoBuild = "L";
                    break;
                case TipoBuildEnum.BuildRedeCliente:
                    strTipoBuild = "S";
                    break;
                case TipoBuildEnum.BuildRedeServidor:
                    strTipoBuild = "C";
                    break;
            }

            return AlterarArquivoVersao(strTipoBuild, firewallVerificado, tipoServidorFirebird);
        }

        /// <summary>
        /// Unlike AlterarArquivoVersao, write errors propagate to the caller as exceptions.
        /// </summary>
        public static void AlterarArquivoFbconfig(String host, String path)
        {
            //Memória
            DataSet dataSet = new DataSet("fbconfig");
            DataTable dataTable = new DataTable("config");
            dataTable.Columns.Add("PathServer", typeof(String));
            dataTable.Columns.Add("NomeServer", typeof(String));
            // The values are in PathServer, NomeServer column order, the reverse of the parameter
            // order.
            dataTable.Rows.Add(path, host);
            dataSet.Tables.Add(dataTable);

            //Arquivo
            dataSet.WriteXml(PathHelper.ArquivoConfigCliente);
        }

        /// <summary>
        /// Método para criar ServerConfigInfoInternal
        /// </summary>
        private static ServerConfigInfo CriarServerConfigInfoInternal(TipoBuildEnum tipoBuild)
        {
            // Stays null for any build type other than the three handled, and
            // CriarFbSettingsInternal turns that into a validation error.
            ServerConfigInfo configInfo = null;

            //Se for build de rede
            if (tipoBuild == TipoBuildEnum.BuildRedeServidor)
            {
                // Only the network server build reads the client file; the other builds never
                // touch it, so a missing file only matters here.
                if (!File.Exists(PathHelper.ArquivoConfigCliente))
                {
                    throw new RuleValidationException("Arquivo inexistente: " + PathHelper.ArquivoConfigCliente + ".");
                }

                //Recuperamos o conteudo do arquivo de configuração.
                try
                {
                    //Carregamos o conteúdo do arquivo de configuração na memória.
                    DataSet data = new DataSet();

                    //Lê o arquivo
                    data.ReadXml(PathHelper.ArquivoConfigCliente);

                    //Recuperamos o path do servidor.
                    configInfo = new ServerConfigInfo();
                    // Only the first row of the first table is used; an empty file or a missing
                    // column throws and is wrapped below.
                    configInfo.PathServer = data.Tables[0].Rows[0]["PathServer"].ToString();
                    configInfo.ServerName = data.Tables[0].Rows[0]["NomeServer"].ToString();
                }
                catch (Exception ex)
                {
                    throw new Exception("Erro ao ler as configurações para conexão com o banco de dados: " + ex.GetInnerMostExceptionMessage() + ".", ex);
                }
            }
            else if (tipoBuild == TipoBuildEnum.BuildRedeCliente || tipoBuild == TipoBuildEnum.BuildLocalCliente)
            {
                //Instanciamos o objeto de configuração
                configInfo = new ServerConfigInfo();
                // Local and network client builds always point at this machine and at the
                // application data folder, whatever the client file says.
                configInfo.ServerName = Environment.MachineName;

                // PathServer is always empty on a freshly created object, so this branch always
                // runs.
                if (string.IsNullOrEmpty(configInfo.PathServer))
                {
                    configInfo.PathServer = PathHelper.AppDataFolder;
                }

                if (string.IsNullOrEmpty(configInfo.ServerName))
                {
                    throw new RuleValidationException(
                        "Não foi possível detectar o nome do computador. O Windows pode estar com arquivos corrompidos e/ou com serviços de WMI não funcionando. Tente reinicar o Windows." + Environment.NewLine +
                        "Caso essa mensagem persista, pode ser necessário restaurar ou reinstalar o Windows para corrigir esse erro." + Environment.NewLine +
                        "É recomendada a análise por um técnico de informática local." + Environment.NewLine +
                        "O sistema pode não funcionar como esperado enquanto esse erro estiver ocorrendo."
                    );
                }
            }

            return configInfo;
        }

        /// <summary>
        /// Método para criar uma instância.
        /// </summary>
        private static FbInstance CriarFbInstanceInternal()
        {
            // Stays null if the stored letter is unknown, including lowercase or surrounding
            // whitespace, since the match is exact.
            TipoBuildEnum? build = null;

            string nomeArq = PathHelper.ArquivoConfigServidor;
            if (!File.Exists(nomeArq))
                throw new RuleValidationException("Não foi possível localizar o arquivo de configuração (" + nomeArq + ").");

            DataSet dataSet = new DataSet();

            //Lê o arquivo
            dataSet.ReadXml(nomeArq);

            // Reads only the first row; a file without rows or without the Instance column throws
            // and is reported by RetornarInstancia as a generic parse error.
            String tipoBuild = dataSet.Tables[0].Rows[0]["Instance"].ToString();
            switch (tipoBuild)
            {
                case "L":
                    build = TipoBuildEnum.BuildLocalCliente;
                    break;
                case "S":
                    build = TipoBuildEnum.BuildRedeCliente;
                    break;
                case "C":
                    build = TipoBuildEnum.BuildRedeServidor;
                    break;
            }

            if (!build.HasValue)
                throw new RuleValidationException("Tipo de Build não identificado.");

            // Files written before the InstanciaFirebird column existed have no such column; they,
            // and rows with an empty value, fall back to the Default instance.
            var colunaInstancia = dataSet.Tables[0].Columns.Contains("InstanciaFirebird") ? dataSet.Tables[0].Rows[0]["InstanciaFirebird"].ToStringOrNull() : "Default";
            colunaInstancia = string.IsNullOrEmpty(colunaInstancia) ? "Default" : colunaInstancia;
            var instancia = colunaInstancia.ToEnum<InstanciasFirebird>();

            return new FbInstance { InstanciaFirebird = instancia, TipoBuild = build.Value };
        }

        /// <summary>
        /// Método para retornar a instância configurada, com base no arquivo de configuração
        /// </summary>
        public static SingleResponse<FbInstance> RetornarInstancia()
        {
            // Validation and response errors keep their own messages; any other exception is
            // flattened to its innermost message.
            try
            {
                return new SingleResponse<FbInstance>(CriarFbInstanceInternal());
            }
            catch (RuleValidationException ex)
            {
                return new SingleResponse<FbInstance>(ex);
            }
            catch (ResponseException ex)
            {
                return ex.Response.ToSingleResponse<FbInstance>();
            }
            catch (Exception ex)
            {
                return new SingleResponse<FbInstance>(false, "Erro ao analisar o arquivo de configuração (" + ex.GetInnerMostExceptionMessage() + ").");
            }
        }

        /// <summary>
        /// Método para criar propriedades de conexão que usamos como padrão
        /// </summary>
        private static FbSettings CriarPropriedadesPadraoInternal()
        {
            // Every environment starts from these defaults; GetConnectionString later overwrites
            // Password and Port from the instance type.
            return new FbSettings { DatabaseName = FbConstantes.Database, UserName = FbConstantes.FbUser, Password = FbConstantes.FbPass, Port = FbConstantes.PortaFirebirdDefault, UsePool = true };
        }

        /// <summary>
        /// Método para criar propriedades de conexão com uma instância de servidor
        /// </summary>
        private static FbSettings CriarFbSettingsInternal(TipoBuildEnum tipoBuild)
        {
            var serverConfigInfo = CriarServerConfigInfoInternal(tipoBuild);

            if (serverConfigInfo == null)
                throw new RuleValidationException("Não foi possível ler as configurações.");

            var settings = CriarPropriedadesPadraoInternal();

            settings.NomeServer = serverConfigInfo.ServerName;
            settings.PathServer = serverConfigInfo.PathServer;

            return settings;
        }

        /// <summary>
        /// Método para retornar um ambiente para efetuar uma conexão
        /// </summary>
        /// <param name="testarConexao">Testar a conexão na criação</param>
        /// <param name="usarPool">Usar as conexões em Poll Pooling</param>
        public static SingleResponse<FbEnvironment> RetornarAmbiente(bool testarConexao, bool usarPool)
        {
            try
            {
                var environment = new FbEnvironment();
                environment.Instance = CriarFbInstanceInternal();
                // The instance must be read first because the build type decides whether the
                // client file is read.
                environment.Settings = CriarFbSettingsInternal(environment.Instance.TipoBuild);
                // Overrides the pool setting from the defaults.
                environment.Settings.UsePool = usarPool;

                //Verificar se a máquina atual é o servidor, para que tenhamos os parâmetros de configuração.
                if (testarConexao &&
                    ConnectionFirebirdHelper.VerificarServicoFirebird(environment.Instance, null))
                {
                    var response = ConnectionFirebirdHelper.CarregarParametrosStatusFirebirdServer(environment.Instance, environment.Settings, null);
                    if (response.Success)
                    {
                        environment.Status = response.Model;
                    }
                }

                return new SingleResponse<FbEnvironment>(environment);
            }
            catch (Exception ex)
            {
                return new SingleResponse<FbEnvironment>(ex);
            }
        }

        /// <summary>
        /// Método para retornar as configurações de acesso ao banco de dados para o cliente, quando as configurações padrões são utilizadas.
        /// </summary>
        public static SingleResponse<FbEnvironment> RetornarAmbienteClientePadrao()
        {
            // No file is read; it always reports a network server build on the Default instance,
            // with no server name or path set.
            return new SingleResponse<FbEnvironment>(new FbEnvironment { Instance = new FbInstance { InstanciaFirebird = InstanciasFirebird.Default, TipoBuild = TipoBuildEnum.BuildRedeServidor }, Settings = CriarPropriedadesPadraoInternal() });
        }

        /// <summary>
        /// Método para criar um ambiente.
        /// </summary>
        private static FbEnvironment CriarAmbienteInternal(InstanciasFirebird instancia, TipoBuildEnum build)
        {
            var environment = new FbEnvironment();
            environment.Instance = new FbInstance { InstanciaFirebird = instancia, TipoBuild = build };
            environment.Settings = CriarPropriedadesPadraoInternal();

            //**************************************************************************************************************
            //Propriedades alteradas para o build local.
            environment.Settings.NomeServer = Environment.MachineName;
            environment.Settings.PathServer = PathHelper.AppDataFolder;
            //**************************************************************************************************************

            return environment;
        }

        /// <summary>
        /// Método para retornar um ambiente para acesso pela máquina local.
        /// </summary>
        public static SingleResponse<FbEnvironment> RetornarAmbienteLocal()
        {
            return new SingleResponse<FbEnvironment>(CriarAmbienteInternal(InstanciasFirebird.Default, TipoBuildEnum.BuildLocalCliente));
        }

        /// <summary>
        /// Método para retornar um ambiente para acesso pelo computador do servidor.
        /// </summary>
        public static SingleResponse<FbEnvironment> RetornarAmbienteRedeServidor(InstanciasFirebird instancia)
        {
            // The instance is created with the client network build type even though the method is
            // named for server access. Server name and path come from this machine.
            return new SingleResponse<FbEnvironment>(CriarAmbienteInternal(instancia, TipoBuildEnum.BuildRedeCliente));
        }

        /// <summary>
        /// Método para alterar senha do usuário SYSDBA
        /// </summary>
        public IExecutionResponse AlterarSenhaSysDba()
        {
            // Created outside the try so the finally block can close and dispose it even when
            // opening fails.
            FbConnection connection = new FbConnection();

            try
            {
                String connString = "Server=localhost;User=SYSDBA;Password=masterkey;Port=3059;Database=" + PathHelper.ArquivoBD;
                connection.ConnectionString = connString;
                FbCommand command = new FbCommand();
                command.Connection = connection;
                // The SYSDBA password is replaced by the FirebirdConsumer password; after this
                // runs, connections must use that password.
                command.CommandText = "ALTER USER sysdba PASSWORD '" + FbConstantes.FbPassFirebirdConsumer + "'";
                connection.Open();
                command.ExecuteNonQuery();

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
            finally
            {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// Método para excluir arquivo de versão
        /// </summary>
        public static IExecutionResponse ExcluirArquivoVersao()
        {
            try
            {
                // Deleting a missing file raises no error, so this also reports success when no
                // file existed.
                File.Delete(PathHelper.ArquivoConfigServidor);
                return new ExecutionResponse(true, "Exclusão do arquivo de versão realizada com sucesso.");
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Método para excluir os arquivos de configurações
        /// </summary>
        public static IExecutionResponse ExcluirArquivosConfig()
        {
            try
            {
                // The client file is removed before the server file. If the second delete fails,
                // the first is already gone.
                if (File.Exists(PathHelper.ArquivoConfigCliente))
                {
                    File.Delete(PathHelper.ArquivoConfigCliente);
                }

                if (File.Exists(PathHelper.ArquivoConfigServidor))
                {
                    File.Delete(PathHelper.ArquivoConfigServidor);
                }

                return new ExecutionResponse(true, "Exclusão dos arquivos realizada com sucesso.");
            }
            catch (Exception ex)
            {
                return new ExecutionResponse(ex);
            }
        }

        #endregion
    }
}
