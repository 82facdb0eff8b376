/*
 * Sends NFe mode configuration parameters to the remote service through
 * ServicoTSNFe.ConfigurarAsync and returns the outcome as an ExecutionResponse instead of letting
 * exceptions escape. ConfigurarNumeracaoAutomaticaAsync builds a one-entry parameter set for the
 * NumeroAutomatico flag and hands it to AtualizarConfiguracaoOnlineAsync. EmitirAsync in the main
 * file calls it to switch that flag off before a resend in service mode and back on afterwards.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelvoLix;
using MelvoLix.Commom;
using MelvoLix.NFe;
using CALVONO.Common.Extensions;

namespace Consumer.Services.Fiscal.NFe
{
    public partial class NFeService
    {
        /// <summary>
        /// Never throws. A ResponseException keeps the service's own message. Any other exception
        /// is reported as a fixed prefix followed by the innermost exception message.
        /// </summary>
        private async Task<ExecutionResponse> AtualizarConfiguracaoOnlineAsync(ParametroServicoTecnoSpeed paramServico, ModoParametroNFe paramModo)
        {
            ExecutionResponse resultado = null;
            ExecutionResponse response = null;

            string exceptionMessage = null;

            try
            {
                var parametros = paramModo.Parametros.ToArray().ToEnumerable();

                AmbienteNFe ambiente = FactoryNFe.Selecionar(paramServico.TipoAmbiente);
                ambiente.Autorizacao = paramServico.ObterAutorizacao();

                DadosModoNFe dados = new DadosModoNFe
                {
                    Grupo = paramServico.Grupo,
                    Cnpj = paramServico.Cnpj,
                };
                dados.ComandoOuCampo.AddRange(parametros);

                response = await new ServicoTSNFe(Logger).ConfigurarAsync(ambiente, dados);
                // An unsuccessful reply is rethrown as a ResponseException so that the first catch
                // returns it with its original message.
                if (!response.Success)
                    throw new ResponseException(response);

                Logger?.WriteInfo("Retorno: " + response.Message);
                resultado = new ExecutionResponse(true, "Configurações atualizadas com com sucesso!");
                
            }
            catch (ResponseException resEx)
            {
                Logger?.WriteError(resEx, "Response");
                exceptionMessage = resEx.Message;
                resultado = new ExecutionResponse(resEx);
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, "General");
                exceptionMessage =
                    "Não foi possível atualizar as configurações: "
                    + ex.GetInnerMostExceptionMessage();
                resultado = new ExecutionResponse(ex, exceptionMessage);
            }
            return resultado;
        }

        private async Task<ExecutionResponse> ConfigurarNumeracaoAutomaticaAsync(
            ParametroServicoTecnoSpeed paramServico,
            EnvioParametroNFe paramEnvio,
            bool habilitar
        )
        {

            string valorhabilitar = null;
            // The flag travels as the text "1" when enabling and "0" when disabling.
            valorhabilitar = habilitar ? "1" : "0";
            var modProp = new ModoParametroNFe();
            modProp.Parametros.Add(new KeyValuePair<string, string>("NumeroAutomatico", valorhabilitar));
            return await AtualizarConfiguracaoOnlineAsync(paramServico, modProp);
        }
    }
}
