/*
 * Turns the XML text returned by the fiscal component into a SingleResponse holding four strings:
 * protocol, key, status code and message. A subclass passes the text to the constructor and then
 * calls TratarRetornoComponente. Every failure, whether empty input, bad XML, a missing or
 * non-positive status, or a message reading "exception", becomes an unsuccessful response with a
 * reason, and the original text is also logged.
 */
using System;
using System.Xml.Linq;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common.Extensions;

namespace TS.Componente.Fiscal
{
    public abstract class ComponenteTratamentoRetorno
    {
        protected ILogger logger;

        public string MensagemOriginal { get; private set; }

        public ComponenteTratamentoRetorno(ILogger logger, string mensagemOriginal)
        {
            this.logger = logger;
            MensagemOriginal = mensagemOriginal;
        }

        protected SingleResponse<string[]> TratarRetornoComponente()
        {
            SingleResponse<string[]> response = null;

            // Estrutura do string[]
            // índice 0 = protocolo
            // índice 1 = chave da NFCe
            // índice 2 = código do retorno
            // índice 3 = mensagem de retorno
            var retorno = new string[] { "", "", "", "" };

            try
            {
                if (string.IsNullOrEmpty(MensagemOriginal))
                {
                    throw new ResponseException("Mensagem original inválida!");
                }

                // Text that is not well-formed XML throws here and is handled by the general
                // catch.
                var doc = XDocument.Parse(MensagemOriginal);

                // Elements are matched by local name at any depth, so namespaces are ignored. If a
                // name appears more than once, the last one in document order wins.
                foreach (XElement el in doc.Descendants())
                {
                    if (el.Name.LocalName == "nProt")
                    {
                        retorno[0] = el.Value;
                    }
                    if (el.Name.LocalName == "chNFe")
                    {
                        retorno[1] = el.Value;
                    }
                    if (el.Name.LocalName == "cStat")
                    {
                        retorno[2] = el.Value;
                    }
                    if (el.Name.LocalName == "xMotivo")
                    {
                        retorno[3] = el.Value;
                    }
                }

                // If cStat is missing, retorno[2] is "" and Convert.ToInt16 throws
                // FormatException, which goes to the general catch. "0" or "-5" reach the
                // ResponseException, and values above 32767 throw OverflowException.
                if (Convert.ToInt16(retorno[2]) <= 0)
                {
                    throw new ResponseException("Tipo de retorno inválido: '" + MensagemOriginal + "'");
                }
                // The match ignores case, so "Exception" is rejected as well.
                if (retorno[3].ToUpper() == "EXCEPTION")
                {
                    throw new ResponseException("Retorno com exceção: '" + MensagemOriginal + "'");
                }

                response = new SingleResponse<string[]> { Model = retorno };
            }
            catch (ResponseException ex)
            {
                logger?.WriteError(ex.Message);

                response = new SingleResponse<string[]>(false, ex.Message);
            }
            catch (NullReferenceException ex)
            {
                logger?.WriteError(ex, "NullReference");

                response = new SingleResponse<string[]>(false, "Erro de referênca nula: " + ex.GetInnerMostExceptionMessage());
            }
            catch (Exception ex)
            {
                logger?.WriteError(ex, "General");

                response = new SingleResponse<string[]>(false, "Erro no tratamento do retorno do componente TS: " + ex.GetInnerMostExceptionMessage());
            }

            // Qualquer erro, adiciono a mensagem de retorno da própria chamada do componente TS no log
            if (!response.Success && MensagemOriginal != null)
            {
                logger?.WriteInfo("Mensagem original: " + MensagemOriginal);
            }

            return response;
        }
    }
}
