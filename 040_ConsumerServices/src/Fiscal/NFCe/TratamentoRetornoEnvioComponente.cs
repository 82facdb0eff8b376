/*
 * Turns the raw reply of a fiscal component to a note submission into a SingleResponse of
 * RetornoEnvioNota. The base class splits the original message into fields, and this class maps
 * the first four by position to protocol number, access key, status code and status message. Each
 * failure is caught and returned as an unsuccessful response, and the raw message is then logged
 * at info level.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using System;
using CALVONO.Common.Extensions;
using TS.Componente.Fiscal;
using MelvoLix.NFCe;


namespace Consumer.Services.Fiscal.NFCe
{
      public class TratamentoRetornoEnvioComponente : ComponenteTratamentoRetorno
    {
        /// <summary>
        /// The base class keeps the logger and the raw message, which TratarRetornoComponente later
        /// parses.
        /// </summary>
        public TratamentoRetornoEnvioComponente(ILogger logger, string mensagemOriginal) : base(logger, mensagemOriginal) { }

        public SingleResponse<RetornoEnvioNota> TratarRetornoEnvioComponente()
        {
            SingleResponse<RetornoEnvioNota> retorno = null;
            try
            {
                var retornoComponente = base.TratarRetornoComponente();

                if (!retornoComponente.Success)
                {
                    // A base failure is rethrown so the first catch returns its message as is,
                    // without the extra prefix.
                    throw new ResponseException(retornoComponente);
                }
                var campos = retornoComponente.Model;
                // With fewer than four fields the general catch reports the error; any field after
                // the fourth is ignored.
                if (campos.Length < 4)
                {
                    throw new Exception("Quantidade de campos menor do que o esperado: " + base.MensagemOriginal);
                }

                // Convert.ToInt16 throws on non-numeric text or a value outside the short range,
                // and the general catch handles it.
                retorno = new SingleResponse<RetornoEnvioNota>(
                            new RetornoEnvioNota
                            {
                                MensagemOriginal = base.MensagemOriginal,
                                NumeroProtocolo = campos[0],
                                ChaveAcesso = campos[1],
                                CodigoStatus = Convert.ToInt16(campos[2]),
                                MensagemStatus = campos[3]
                            });
            }
            catch (ResponseException ex)
            {
                logger?.WriteError(ex.Message);
                retorno = new SingleResponse<RetornoEnvioNota>(false, ex.Message);
            }
            catch (InvalidProgramException ex)
            {
                logger?.WriteError(ex, "InvalidProgram");
                retorno = new SingleResponse<RetornoEnvioNota>(false, "Erro no tratamento do envio: " + ex.GetInnerMostExceptionMessage());
            }
            catch (Exception ex)
            {
                logger?.WriteError(ex, "General");
                retorno = new SingleResponse<RetornoEnvioNota>(false, "Erro no tratamento do envio: " + ex.GetInnerMostExceptionMessage());
            }

            // Each path above assigns retorno, so it is not null here.
            if (!retorno.Success)
            {
                logger?.WriteInfo(MensagemOriginal);
            }

            return retorno;
        }
    }
}
