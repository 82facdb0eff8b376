/*
 * Turns a raw response message into a SingleResponse holding its parts, either by splitting text
 * on a separator or by reading fields from an XML document. Subclasses pass a logger and the
 * message to the constructor, and the protected methods then work only on that stored message.
 * TratarRetorno first calls LocalizarSeparador to pick a separator from the list
 * SeparadoresResultado gives, then splits; TratarRetornoComponente parses XML instead. Both turn
 * every exception into a failed response with a message and log the original message whenever the
 * result is a failure.
 */
using System;
using System.Xml.Linq;
using Consumer.CommonObjects.Responses;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common.Extensions;

namespace MelvoLix
{
    public abstract class TratamentoRetorno
    {
        protected ILogger logger;
        public string MensagemOriginal { get; private set; }

        public TratamentoRetorno(ILogger logger, string mensagemOriginal)
        {
            this.logger = logger;
            MensagemOriginal = mensagemOriginal;
        }

        protected SingleResponse<string> LocalizarSeparador(SeparadoresResultado iniciarPor)
        {
            SingleResponse<string> retorno = null;
            string separador = null;
            try
            {
                var ienu = iniciarPor.ListarSeparadores();
                // The first listed separator found in the message ends the loop, so list order
                // sets precedence; when none matches, separador keeps the last one tried and is
                // returned as found. An empty list leaves it null, which TratarRetorno rejects.
                foreach (var item in ienu)
                {
                    separador = item;
                    if (MensagemOriginal.Contains(separador))
                        break;
                }
                retorno = new SingleResponse<string>(true, "Separador localizado com sucesso")
                {
                    Model = separador
                };
            }
            catch (Exception ex)
            {
                logger?.WriteException(ex);
                retorno = new SingleResponse<string>(false
                    , "Ocorreu um erro ao tentar descobrir o separador: " + ex.GetInnerMostExceptionMessage());
            }

            return retorno;
        }

        protected SingleResponse<string[]> TratarRetorno(SeparadoresResultado iniciarPor)
        {
            SingleResponse<string[]> resposta = null;

            try
            {
                // Checked first because LocalizarSeparador would otherwise fail on a null message.
                if (string.IsNullOrEmpty(MensagemOriginal))
                    throw new ResponseException("Mensagem original inválida!");

                var retSeparador = LocalizarSeparador(iniciarPor);
                if (!retSeparador.Success)
                    throw new ResponseException(retSeparador);

                var separador = retSeparador.Model;
                if (string.IsNullOrEmpty(separador))
                    throw new ResponseException("Separador inválido!");

                // With separator "|", "OK|12|a" gives ["OK","12","a"]; StringSplitOptions.None
                // keeps empty parts so field positions stay fixed.
                string[] partesRet = MensagemOriginal.Split(new string[] { separador }, StringSplitOptions.None);
                if (partesRet.Length == 0)
                    throw new ResponseException("Tipo de retorno inválido: '" + MensagemOriginal + "'");

                // Only an exact, case-sensitive "EXCEPTION" first part counts as an error reply.
                if (partesRet[0] == "EXCEPTION")
                    throw new ResponseException("Retorno com exceção: '" + MensagemOriginal + "'");

                resposta = new SingleResponse<string[]>() { Model = partesRet };
            }
            catch (ResponseException ex)
            {
                logger?.WriteError(ex.Message);
                resposta = new SingleResponse<string[]>(false, ex.Message);
            }
            catch (NullReferenceException ex)
            {
                logger?.WriteError(ex, "NullReference");
                resposta = new SingleResponse<string[]>(false, "Erro de referênca nula: " + ex.GetInnerMostExceptionMessage());
            }
            catch (Exception ex)
            {
                logger?.WriteException(ex);
                resposta = new SingleResponse<string[]>(false
                    , "Erro no tratamento do retorno: " + ex.GetInnerMostExceptionMessage());
            }

            // Placed after the catches so every failure path records the raw message once.
            if (!resposta.Success && MensagemOriginal != null)
                logger?.WriteInfo("Mensagem original: " + MensagemOriginal);

            return resposta;
        }

        protected SingleResponse<string[]> TratarRetornoComponente()
        {
            SingleResponse<string[]> resposta = null;
            // Fixed slots: 0 nProt, 1 chNFe, 2 cStat, 3 xMotivo; a missing element leaves its slot
            // empty.
            var ilenu = new string[] { "", "", "", "" };

            try
            {
                if (string.IsNullOrEmpty(MensagemOriginal))
                    throw new ResponseException("Mensagem original inválida!");

                var doc = XDocument.Parse(MensagemOriginal);
                var descendants = doc.Descendants();

                // Every descendant is matched by local name, so namespaces are ignored and a later
                // element with the same name overwrites an earlier one.
                foreach (var element in descendants)
                {
                    if (element.Name.LocalName == "nProt")
                    {
                        ilenu[0] = element.Value;
                    }
                    if (element.Name.LocalName == "chNFe")
                    {
                        ilenu[1] = element.Value;
                    }
                    if (element.Name.LocalName == "cStat")
                    {
                        ilenu[2] = element.Value;
                    }
                    if (element.Name.LocalName == "xMotivo")
                    {
                        ilenu[3] = element.Value;
                    }
                }

                // An empty or non-numeric cStat makes Convert.ToInt16 throw, which lands in the
                // general catch. A numeric value failing the In check against 100, 150 and 999
                // throws with cStat and xMotivo, e.g. "Rejeição: '204 - x'".
                if (!Convert.ToInt16(ilenu[2]).In(new short[] { 100, 150, 999 }))
                    throw new ResponseException("Rejeição: '" + ilenu[2] + " - " + ilenu[3] + "'");

                // Compared upper-cased, so "exception" in any letter case counts as an error
                // reply.
                if (ilenu[3].ToUpper() == "EXCEPTION")
                    throw new ResponseException("Retorno com exceção: '" + MensagemOriginal + "'");

                resposta = new SingleResponse<string[]>() { Model = ilenu };
            }
            catch (ResponseException ex)
            {
                logger?.WriteError(ex.Message);
                resposta = new SingleResponse<string[]>(false, ex.Message);
            }
            catch (NullReferenceException ex)
            {
                logger?.WriteError(ex, "NullReference");
                resposta = new SingleResponse<string[]>(false, "Erro de referênca nula: " + ex.GetInnerMostExceptionMessage());
            }
            catch (Exception ex)
            {
                logger?.WriteException(ex);
                resposta = new SingleResponse<string[]>(false
                    , "Erro no tratamento do retorno do componente TS: " + ex.GetInnerMostExceptionMessage());
            }

            if (!resposta.Success && MensagemOriginal != null)
                logger?.WriteInfo("Mensagem original: " + MensagemOriginal);

            return resposta;
        }
    }
}
