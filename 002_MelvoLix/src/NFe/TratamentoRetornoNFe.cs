/*
 * Turns the raw reply to an NFe submission into a SingleResponse<RetornoEnvioNFe>. There are two
 * entry points: one for the separator-based reply and one for the component reply. Both take the
 * field array produced by the base class and require at least four fields, which they map by
 * position. Every failure becomes an unsuccessful response instead of an exception.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using System;

namespace MelvoLix.NFe
{
    public class TratamentoRetornoNFe : TratamentoRetorno
    {         

        /// <summary>
        /// The base class keeps the original message, which is copied into each result and into the
        /// field-count error.
        /// </summary>
        public TratamentoRetornoNFe(ILogger logger, string mensagemOriginal) : base(logger, mensagemOriginal)
        {
        }

        public SingleResponse<RetornoEnvioNFe> TratarRetornoEnvio(SeparadoresResultado iniciarPor)
        {
            SingleResponse<RetornoEnvioNFe> response = null;

            try
            {
                // A base parsing failure is rethrown as ResponseException, so it is logged as an
                // error and returned with its own message, without the generic prefix.
                var resposta = TratarRetorno(iniciarPor);

                if (!resposta.Success)
                    throw new ResponseException(resposta);

                var resultado = resposta.Model;

                // Fields after the fourth are ignored; with fewer than four, the generic catch
                // returns the prefixed innermost message.
                if (resultado.Length < 4)
                    throw new Exception("Quantidade de campos diferente do esperado: " + MensagemOriginal);

                // Positions map to lot, key, status and message: for fields 15, a key, 100 and a
                // text, NumeroLote is 15 and CodigoStatus is 100.
                response = new SingleResponse<RetornoEnvioNFe>
                    (new RetornoEnvioNFe()
                    {
                        MensagemOriginal = MensagemOriginal,
                        NumeroLote = resultado[0].ToInt64OrNull(),
                        Chave = resultado[1],
                        CodigoStatus = resultado[2].ToInt16OrNull(),
                        Mensagem = resultado[3]
                    });
            }
            catch (ResponseException re)
            {
                // logger may be null; the null-conditional call then skips logging instead of
                // failing.
                logger?.WriteError(re.Message);
                response = new SingleResponse<RetornoEnvioNFe>(false, re.Message);
            }
            catch (Exception ex)
            {
                logger?.WriteException(ex);
                response = new SingleResponse<RetornoEnvioNFe>(false, "Erro no tratamento do envio: " + ex.GetInnerMostExceptionMessage());
            }

            return (response);
        }


        public SingleResponse<RetornoEnvioNFe> TratarRetornoEnvioComponente()
        {
            SingleResponse<RetornoEnvioNFe> response = null;

            try
            {
                // Same flow as TratarRetornoEnvio, but parsed by the component reader with no
                // separator argument.
                var resposta = TratarRetornoComponente();

                if (!resposta.Success)
                    throw new ResponseException(resposta);

                var resultado = resposta.Model;

                if (resultado.Length < 4)
                    throw new Exception("Quantidade de campos diferente do esperado: " + MensagemOriginal);


                // Here the first field becomes NumeroProtocolo as text, and NumeroLote is always
                // set to 1.
                response = new SingleResponse<RetornoEnvioNFe>
                    (new RetornoEnvioNFe()
                    {
                        MensagemOriginal = MensagemOriginal,
                        NumeroLote = 1,
                        NumeroProtocolo = resultado[0],
                        Chave = resultado[1],
                        CodigoStatus = resultado[2].ToInt16OrNull(),
                        Mensagem = resultado[3]
                    });
            }
            catch (ResponseException re)
            {
                logger?.WriteError(re.Message);
                response = new SingleResponse<RetornoEnvioNFe>(false, re.Message);
            }
            catch (Exception ex)
            {
                logger?.WriteException(ex);
                response = new SingleResponse<RetornoEnvioNFe>(false, "Erro no tratamento do envio: " + ex.GetInnerMostExceptionMessage());
            }

            return (response);
        }

      
    }
}
