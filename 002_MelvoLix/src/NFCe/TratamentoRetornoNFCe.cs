/*
 * Interprets the service's reply to an XML import, building on the parsing in TratamentoRetorno,
 * and reports the result as an ExecutionResponse without throwing.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using System;

namespace MelvoLix.NFCe
{
    public class TratamentoRetornoNFCe : TratamentoRetorno
    {
        public TratamentoRetornoNFCe(ILogger logger, string mensagemOriginal) : base(logger, mensagemOriginal)
        {
        }

        public ExecutionResponse TratarRetornoImportacao(SeparadoresResultado iniciarPor)
        {
            ExecutionResponse resposta = null;

            try
            {
                var resultado = TratarRetorno(iniciarPor);
                // A parse failure is rethrown as ResponseException, so the catch below logs it as
                // an error and returns its message unchanged.
                if (!resultado.Success)
                {
                    throw new ResponseException(resultado);
                }
                string[] retornos = resultado.Model;

                // At least two fields are required. A reply with only OK still fails, through the
                // general catch with the "Erro no tratamento" prefix.
                if (retornos.Length < 2)
                {
                    throw new Exception("Quantidade de campos menor do que o esperado: " + MensagemOriginal);
                }

                // Success depends only on the first field being exactly OK, case-sensitive.
                // Anything else reports the whole original reply.
                if (retornos[0] == "OK")
                {
                    resposta = new ExecutionResponse(true, "Importação realizada com sucesso");
                }
                else
                {
                    resposta = new ExecutionResponse(false, "Ocorreu um erro na importação: " + MensagemOriginal);
                }
            }
            catch (ResponseException ex)
            {
                logger?.WriteError(ex.Message);
                resposta = new ExecutionResponse(false, ex.Message);
            }
            catch (Exception ex)
            {
                logger?.WriteException(ex);
                resposta = new ExecutionResponse(false, "Erro no tratamento da importação: " + ex.GetInnerMostExceptionMessage());
            }

            // Every failure path also logs the raw reply at info level.
            if (!resposta.Success)
            {
                logger?.WriteInfo(MensagemOriginal);
            }

            return resposta;
        }
    }
}
