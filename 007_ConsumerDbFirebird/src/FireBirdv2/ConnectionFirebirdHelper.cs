/*
 * Decides which Firebird instance a server uses and whether the local Windows service must be
 * checked. SetConexaoClienteServidor writes the host and path into the environment, probes both
 * instances, records the one that answers and saves the choice through FbConfigHelper.
 * CarregarParametrosStatusFirebirdServer builds an FbServiceStatus from a connection test and,
 * when that fails, from the Windows service lookup. VerificarServicoFirebird tells
 * FbConnectionHelper.GetConnection when that status must be loaded. Failures come back as
 * unsuccessful responses rather than exceptions.
 */
using System;
using System.Security.Principal;
using Consumer.Abstractions.Services;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Db.Firebird;
using CALVONO.Common.Extensions;
using Consumer.WindowsDesktop.Services;
using Consumer.Common;


namespace Consumer.Db.Firebird.FireBirdv2
{
    public class ConnectionFirebirdHelper
    {

        public static IExecutionResponse SetConexaoClienteServidor(FbEnvironment env, string host, string path)
        {
            IExecutionResponse retorno;
            try
            {
                // Settings are overwritten before probing. They are cleared again only when
                // neither instance answers, and they keep the new values if an exception occurs
                // later.
                env.Settings.NomeServer = host;
                env.Settings.PathServer = path;

                //Verificar qual a tipo de instalação do Firebird está configurada
                IExecutionResponse responseDefault = FbConnectionHelper.TestarConexao(host, path, InstanciasFirebird.Default);
                IExecutionResponse responseExterno = FbConnectionHelper.TestarConexao(host, path, InstanciasFirebird.FirebirdConsumer);

                if (!responseDefault.Success && !responseExterno.Success)
                {
                    env.Settings.PathServer = string.Empty;
                    env.Settings.NomeServer = string.Empty;
                    retorno = new ExecutionResponse(false, "Nenhuma conexão encontrada");
                }
                else
                {
                    // Unlike VerificarTipoInstanciaFirebirdInstalada, here the default instance
                    // wins when both instances answer.
                    if (responseDefault.Success)
                    {
                        env.Instance.InstanciaFirebird = InstanciasFirebird.Default;
                    }
                    else if (responseExterno.Success)
                    {
                        env.Instance.InstanciaFirebird = InstanciasFirebird.FirebirdConsumer;
                    }

                    // The configuration files are written only after at least one probe has
                    // succeeded.
                    FbConfigHelper.AlterarArquivoVersao("C", "Yes", env.Instance.InstanciaFirebird);
                    FbConfigHelper.AlterarArquivoFbconfig(host, path);

                    retorno = new ExecutionResponse(true, "Conexão definida com sucesso");
                }
            }
            catch (Exception ex)
            {
                // Only the innermost exception's message is kept; the exception itself is not
                // attached.
                retorno = new ExecutionResponse(false, "Exception: " + ex.GetInnerMostExceptionMessage());
            }

            return retorno;
        }

        public static SingleResponse<FbServiceStatus> CarregarParametrosStatusFirebirdServer(FbInstance instance, FbSettings settings, FbServiceStatus status)
        {
            SingleResponse<FbServiceStatus> response;

            try
            {

                // The service is assumed to exist and to be running; these values change only when
                // the connection test fails.
                bool isFirebirdServerAlready = false;
                bool isFirebirdServiceExistis = true;
                bool isFirebirdServiceRuning = true;
                string service = "";

                if (FbConnectionHelper.TestarConexao(instance, settings, status).Success)
                {
                    isFirebirdServerAlready = true;
                    // Assumir que existe 
                    // cenario: alterado o tipo de conexao de LOCALHOST para ROMOTA afim de retornar para LOCALHOST alterar o SERVIÇO E CONTINUAR EXECUTANDO
                    // Conexão remota como nao existe teria dado falso
                }

                // Verificar se existe serviço, as vezes em que se atribuiu as pastas iniciais
                if (!isFirebirdServerAlready)
                {
                    if (instance.InstanciaFirebird == InstanciasFirebird.FirebirdConsumer)
                    {
                        service = FbServicos.Consumer;
                    }
                    else
                    {
                        service = FbServicos.Default;
                    }

                    // When the connection fails, the existence and running state come from the
                    // Windows service of the configured instance.
                    var responseServico = GlobalService.VerificarServicoInstaladoWindows(service);

                    isFirebirdServiceExistis = responseServico.Existe;
                    isFirebirdServiceRuning = responseServico.EmExecucao;

                }

                response = new SingleResponse<FbServiceStatus>(new FbServiceStatus()
                {
                    IsFirebirdServerAlready = isFirebirdServerAlready,
                    IsFirebirdServiceExistis = isFirebirdServiceExistis,
                    IsFirebirdServiceRuning = isFirebirdServiceRuning
                });

            }
            catch (Exception ex)
            {
                response = new SingleResponse<FbServiceStatus>(false, "Exception: " + ex.GetInnerMostExceptionMessage());
            }

            return response;
        }

        public static bool VerificarServicoFirebird(FbInstance instance, FbServiceStatus status)
        {
            // Build types other than DefaultFirebird and DefaultFirebirdConsumer never trigger the
            // check once a status exists.
            bool verificarServicoFirebird = false;
            if (status == null)
            {
                // A null status means nothing has been loaded yet, so the check always runs.
                verificarServicoFirebird = true;
            }

            else if (instance.TipoBuild == TipoBuildEnum.DefaultFirebird || instance.TipoBuild == TipoBuildEnum.DefaultFirebirdConsumer)
            {
                // CONFIGURAÇÕES DO FIREBIRD DEVEM SER VERIFICADAS ANTES DE TODOS OS PROCESSOS !!!      
                if (status.IsFirebirdServiceExistis && !status.IsFirebirdServerAlready)
                {
                    // For example, IsFirebirdServiceExistis true with IsFirebirdServerAlready
                    // false means the service exists but the last connection test failed, so the
                    // status is reloaded.
                    verificarServicoFirebird = true;
                }

            }

            return verificarServicoFirebird;
        }

        public static VerificacaoServicoViewModel VerificarServicoFirebirdInstalado(InstanciasFirebird instancia)
        {

            string service;

            // Any value other than FirebirdConsumer maps to the default service.
            if (instancia == InstanciasFirebird.FirebirdConsumer)
            {
                service = FbServicos.Consumer;
            }
            else
            {
                service = FbServicos.Default;
            }

            return GlobalService.VerificarServicoInstaladoWindows(service);

        }
    }
}
