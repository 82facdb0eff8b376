/*
 * Turns the text returned after sending a coupon into a RetornoEnvioNota. The inherited
 * TratarRetorno splits the message into fields, starting from the given separator. The first four
 * fields fill, in order, the protocol code, the access key, the status code and the status
 * message. Any failure becomes an unsuccessful response with its message and is logged as an
 * error, and the original text is then logged as information.
 */
using System;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common.Extensions;
using MelvoLix;

namespace Consumer.Services.Fiscal.NFCe
{
    public class TratamentoRetornoEnvio : TratamentoRetorno
    {
        public TratamentoRetornoEnvio(ILogger logger, string mensagemOriginal) : base(logger, mensagemOriginal)
        {
        }

        public SingleResponse<MelvoLix.NFCe.RetornoEnvioNota> TratarRetornoEnvio(SeparadoresResultado iniciarPor)
        {
            SingleResponse<MelvoLix.NFCe.RetornoEnvioNota> respRetorno = null;

            try
            {
                var respTratamento = TratarRetorno(iniciarPor);

                if (!respTratamento.Success)
                {
                    throw new ResponseException(respTratamento);
                }

                var arrayRetorno = respTratamento.Model;

                // At least four fields are needed, and any extra fields are ignored. For the
                // fields "7", "K", "3" and "Ok", the result has protocol code 7, key "K", status 3
                // and message "Ok".
                if (arrayRetorno.Length < 4)
                {
                    throw new Exception("Quantidade de campos menor do que o esperado: " + MensagemOriginal);
                }

                // A non-numeric or out-of-range code makes the conversion throw, and the general
                // handler below catches it.
                respRetorno = new SingleResponse<MelvoLix.NFCe.RetornoEnvioNota>(new MelvoLix.NFCe.RetornoEnvioNota()
                {
                    MensagemOriginal = MensagemOriginal,
                    CodigoAleatorioProtocolo = Convert.ToInt32(arrayRetorno[0]),
                    ChaveAcesso = arrayRetorno[1],
                    CodigoStatus = Convert.ToInt16(arrayRetorno[2]),
                    MensagemStatus = arrayRetorno[3]
                });
            }
            catch (ResponseException ex)
            {
                logger?.WriteError(ex.Message);
                respRetorno = new SingleResponse<MelvoLix.NFCe.RetornoEnvioNota>(false, ex.Message);
            }
            catch (InvalidProgramException ex)
            {
                logger?.WriteError(ex, "InvalidProgram");
                respRetorno = new SingleResponse<MelvoLix.NFCe.RetornoEnvioNota>(false, "Erro no tratamento do envio: " + ex.GetInnerMostExceptionMessage());
            }
            catch (Exception ex)
            {
                logger?.WriteError(ex, "General");
                respRetorno = new SingleResponse<MelvoLix.NFCe.RetornoEnvioNota>(false, "Erro no tratamento do envio: " + ex.GetInnerMostExceptionMessage());
            }

            // On any failure, the raw message is written to the log so that the unparsed reply is
            // kept.
            if (!respRetorno.Success)
            {
                logger?.WriteInfo(MensagemOriginal);
            }

            return respRetorno;
        }
    }
}
