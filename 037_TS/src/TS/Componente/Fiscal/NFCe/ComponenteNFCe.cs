/*
 * Drives an NFC-e component object (NFCe) to load settings, list certificates, check SEFAZ status,
 * turn TX2 text into XML, sign, send, query, cancel, void number ranges, and print, preview,
 * export or e-mail the receipt. Most public methods catch exceptions, log them and return a
 * response object instead. The shared XmlDocument xDoc holds the last XML the component returned:
 * ConsultarRecibo reads nRec from it, and EmitirNFCe and AutorizarEmContingencia return its
 * contents. EmitirNFCe chains status check, conversion, signing and sending in a retry loop, or
 * saves the signed XML to a ContingenciaNFCe folder, which AutorizarEmContingencia later reads
 * back and sends.
 */
using CALVONO.Common;
using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using NFCeX;
using NFCeDataSetX;

using Consumer.CommonObjects.Responses;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Resultados;
using Consumer.Common;
using Consumer.Utils.Extensions.Logging;

namespace TS.Componente.Fiscal.NFCe
{
    public class ComponenteNFCe : ComponenteBase
    {
        /// <summary>
        /// Shared across calls. It is created only by Inicializar, and each successful send, query,
        /// cancel, conversion or voiding loads its return XML here, so its contents depend on which
        /// call ran last.
        /// </summary>
        public XmlDocument xDoc;
        public spdNFCeX NFCe;
        private spdNFCeDataSetX NFCeDataSet;
        /// <summary>
        /// Passed with a token string to ConfigurarSoftwareHouse in LoadConfig.
        /// </summary>
        private readonly string cnpjConsumer;

        /// <summary>
        /// Win32 INI read and write entry points, bound by P/Invoke.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileString(string lpAppName,
            string lpKeyName, string lpDefault, StringBuilder lpReturnedString,
            int nSize, string lpFileName);

        [DllImport("kernel32.dll")]
        private static extern bool WritePrivateProfileString(string lpAppName,
            string lpKeyName, string lpString, string lpFileName);

        /// <summary>
        /// Prefix put in front of most response messages so callers can tell which component
        /// produced them.
        /// </summary>
        private readonly string descricaoTS = "Componente NFCe TS. ";

        /// <summary>
        /// Only stores the component objects and CNPJ from the parameter object; no configuration
        /// is applied until Inicializar runs.
        /// </summary>
        public ComponenteNFCe(ParametroServicoComponenteNFCe param
            , ILogger logger
        ) : base(logger)
        {

            NFCe = param.NFCe;
            NFCeDataSet = param.NFCeDataSet;
            cnpjConsumer = param.CnpjConsumer;
        }

        public IExecutionResponse Inicializar(Dictionary<string, string> dadosConfig)
        {
            try
            {
                // Must come before any call that reads or loads xDoc, otherwise those calls hit a
                // null reference; most of them catch it and return a failure response.
                xDoc = new XmlDocument();
                Logger?.WriteInfo("Inicializando o componente NFCe");
                // Any missing configuration key makes the Dictionary indexer throw
                // KeyNotFoundException, which lands in the catch below as a failed response.
                LoadConfig(dadosConfig);
                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Every key read here must exist in dadosConfig, because the Dictionary indexer throws on
        /// a missing key. The fallback after ?? only applies when a key is present with a null
        /// value.
        /// </summary>
        private void CarregarConfig(Dictionary<string, string> dadosConfig)
        {
            // Template, schema and server list paths are fixed absolute paths, while the log and
            // licence folders sit under the application data folder.
            NFCe.DiretorioTemplates = @"C:\Program Files\TecnoSpeed\NFCe\Arquivos\Templates\";
            NFCe.DiretorioEsquemas = @"C:\Program Files\TecnoSpeed\NFCe\Arquivos\Esquemas\";

            NFCe.DiretorioLogErro = PathHelper.AppDataFolder + @"\Logs\Fiscal\LogsNFCe\";
            NFCe.DiretorioLog = PathHelper.AppDataFolder + @"\Logs\Fiscal\LogsNFCe\";
            NFCe.DiretorioXmlDestinatario = PathHelper.XMLDestinatarioNFCeFolder;

            NFCe.ArquivoServidoresHom = @"C:\Program Files\TecnoSpeed\NFCe\Arquivos\nfceServidoresHom.ini";
            NFCe.ArquivoServidoresProd = @"C:\Program Files\TecnoSpeed\NFCe\Arquivos\nfceServidoresProd.ini";
                        
            // The print layout file is looked up under the danfce subfolder of the templates
            // folder, for example "...\Templates\danfce\retrato.rtm".
            NFCe.ModeloDanfce = NFCe.DiretorioTemplates + @"danfce\" + (dadosConfig["ModeloImpressaoNFCe"] ?? "retrato.rtm");
            NFCe.AtualizarArquivoServidores = true;
            NFCe.DiretorioLicense = PathHelper.AppDataFolder;
            NFCe.HttpLibs = dadosConfig["HttpLibsRecursos"];

            NFCe.NomeCertificado = dadosConfig["NomeCertificado"];
            // Only the digits are kept, so a formatted CNPJ with dots, slash and dash becomes a
            // plain digit string. InutilizarNF later reuses this value.
            NFCe.CNPJ = CALVONO.Common.Helper.RetornaNumerosApenas(dadosConfig["CNPJ"]);
            NFCe.UF = dadosConfig["UF"];
            // The configured number is cast straight to the environment enum without a range
            // check.
            NFCe.Ambiente = (AmbienteKindNFCe)Helper.ToInt32(dadosConfig["Ambiente"]);

            NFCe.IdTokenNFCe = dadosConfig["CscId"];
            NFCe.TokenNFCe = dadosConfig["CscToken"];

            // Replaces the default destination folder only when the setting is non-empty. ReadFile
            // and the Gravar* methods build their paths from this folder.
            if (Helper.ToStringOrEmptyString(dadosConfig["DiretorioXmlDestinatarioNFCe"]) != "")
                NFCe.DiretorioXmlDestinatario = dadosConfig["DiretorioXmlDestinatarioNFCe"];

            if (Helper.ToStringOrEmptyString(dadosConfig["DiretorioLogoNFCe"]) != "")
                NFCe.LogotipoEmitente = dadosConfig["DiretorioLogoNFCe"];
 
            NFCe.QtdeCopias = Helper.ToInt16(dadosConfig["QtdeCopiasNFCe"]);
            // Flags arrive as numeric text and go through Int16 before becoming booleans, so "1"
            // turns a flag on and "0" turns it off.
            NFCe.ExibirDetalhamento = Helper.ToBoolean(Helper.ToInt16(dadosConfig["ExibirDetalhesNFCe"]));
            NFCe.ExibirAcrescimoEDesconto = Helper.ToBoolean(Helper.ToInt16(dadosConfig["ExibirDescAcresItemNFCe"]));
            // Built by plain concatenation, so values "1", "5" and "0" give
            // "QRCodeLateral=1;MarginLeft=5;MarginTop=0".
            NFCe.ParamsAvancados = "QRCodeLateral=" + dadosConfig["ExibirQrCodeLateralNFCe"] + ";MarginLeft=" + dadosConfig["MargemEsquerdaNFCe"] + ";MarginTop=" + dadosConfig["MargemTopoNFCe"];
        }

        public SingleResponse<string[]> RetornaListaCertificados()
        {
            SingleResponse<string[]> response;
            try
            {
                Logger?.WriteInfo("Componente NFCe - Realizando a consulta de certificados");
                // Names come back joined by "|" and are split again. An empty result yields an
                // array holding one empty string, not an empty array.
                string[] list = NFCe.ListarCertificados("|").Split('|');
                response = new SingleResponse<string[]> { Message = descricaoTS + "Consulta de certificados realizada", Model = list };
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<string[]>() { Success = false, Message = descricaoTS + "Ocorreu um erro ao realizar a consulta de certificados: " + ex.GetInnerMostExceptionMessage(), Model = null };
            }
            return response;
        }

        /// <summary>
        /// Loads the stored XML into the shared xDoc and returns its text. With contingencia it
        /// looks in the ContingenciaNFCe subfolder, so key K with extencao "-nfce-contingencia"
        /// reads "{folder}\ContingenciaNFCe\K-nfce-contingencia.xml". A missing file throws, and
        /// the caller must catch it.
        /// </summary>
        public string ReadFile(string Arquivo, string extencao, bool contingencia = false)
        {
            string caminho = $@"{NFCe.DiretorioXmlDestinatario}{(contingencia ? @"\ContingenciaNFCe\" : "")}{Arquivo}{extencao}.xml";
            xDoc.Load(caminho);

            return xDoc.InnerXml;
        }
        
        public void LoadConfig(Dictionary<string, string> dadosConfig)
        {
            // The software house call runs before the rest of the settings are applied.
            NFCe.ConfigurarSoftwareHouse(cnpjConsumer, "SOFTWARE_HOUSE_TOKEN");
            CarregarConfig(dadosConfig);
        }

        public SingleResponse<string> RetornaStatusSefaz()
        {
            SingleResponse<string> response;

            try
            {
                Logger?.WriteInfo("Componente NFCe - Realizando a consulta do Status Sefaz");
                string statusSefaz = NFCe.StatusDoServico();
                response = new SingleResponse<string> { Message = descricaoTS + "Consulta status Sefaz realizada", Model = statusSefaz };
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<string>(false, descricaoTS + "Ocorreu um erro ao realizar a consulta do Status Sefaz: " + ex.GetInnerMostExceptionMessage());
            }

            return response;
        }

        public SingleResponse<string> AssinaXmlNota(string xmlNFCe)
        {
            try
            {
                Logger?.WriteInfo("Componente NFCe - Aassinando XML da nota");

                // Returns the signed XML, which EmitirNFCe hands on for sending and uses to get
                // the access key.
                xmlNFCe = NFCe.AssinarNota(xmlNFCe);
                return new SingleResponse<string> { Message = descricaoTS + "Assinatura xml nota realizada", Model = xmlNFCe };
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<string>(false, descricaoTS + "Ocorreu um erro ao assinar XML da nota: " + ex.GetInnerMostExceptionMessage());
            }
        }

        public SingleResponse<string> EnviarNFCe(string xmlNFCe)
        {
            SingleResponse<string> response;

            try
            {
                Logger?.WriteInfo("Componente NFCe - Emitindo a nota");

                // Synchronous send. The response is loaded into xDoc, so a return that is not
                // well-formed XML makes LoadXml throw and the call counts as failed even though
                // sending finished.
                string retorno = NFCe.EnviarNFSincrono("0001", xmlNFCe, false);

                xDoc.LoadXml(retorno);
                
                response = new SingleResponse<string> { Message = descricaoTS + "Emissão da nota realizada", Model = retorno };
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<string>(false, descricaoTS + "Ocorreu um erro ao emitir a nota: " + ex.GetInnerMostExceptionMessage());
            }
            return response;
        }

        public SingleResponse<string> ConsultarRecibo()
        {
            SingleResponse<string> response;
            try
            {
                // Depends on an earlier call having left an XML with an nRec element in xDoc.
                // Without one, Item(0) is null and the resulting exception becomes a failure
                // response.
                string recibo = xDoc.GetElementsByTagName("nRec").Item(0).InnerText;
                string respRecibo = NFCe.ConsultarRecibo(recibo);

                xDoc.LoadXml(respRecibo);
                response = new SingleResponse<string> { Message = descricaoTS + "Consulta do recibo realizada", Model = respRecibo };
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<string>(false, descricaoTS + "Ocorreu um erro ao consultar o recibo da nota: " + ex.GetInnerMostExceptionMessage());
            }
            return response;
        }

        public SingleResponse<string> ConsultarNFCe(string chaveNFCe)
        {
            SingleResponse<string> response;

            try
            {
                Logger?.WriteInfo("Componente NFCe - Consultando a nota");

                // Only a 44-character key (after trimming) is sent to SEFAZ. A null key throws
                // here and is caught below.
                if (chaveNFCe.Trim().Length == 44)
                {
                    string retorno = NFCe.ConsultarNF(chaveNFCe);
                    xDoc.LoadXml(retorno);
                    response = new SingleResponse<string> { Message = descricaoTS + "Consulta NFCe realizada", Model = retorno };
                }
                else
                {
                    // A bad key still yields Success = true, but with a made-up return XML holding
                    // cStat 7777. xDoc is not updated in this branch, and callers that parse the
                    // status code just see a code outside 100/150.
                    response = new SingleResponse<string> { Message = descricaoTS + "Consulta NFCe realizada", Model = "<retEnv><cStat>7777</cStat><xMotivo>Erro ao consultar a NFCe: Rejeição manual: Chave inválida</xMotivo></retEnv>" };
                }
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<string>(false, descricaoTS + "Ocorreu um erro ao consultar a NFCe: " + ex.GetInnerMostExceptionMessage());
            }
            return response;
        }

        public ResultadoOperacao ImprimirNFCe(string xmlNFCe, String chaveNFCe, string impressora, bool contingencia = false)
        {
            var resultado = new ResultadoOperacao(false);
            try
            {
                Logger?.WriteInfo("Componente NFCe - Imprimindo a nota");

                // A non-empty key makes the method read the stored XML from disk and ignore
                // xmlNFCe. An empty key prints the XML that was passed in.
                if (chaveNFCe != "")
                {
                    string sufixoArq = !contingencia ? "-nfce" : "-nfce-contingencia";
                    string xmlEnviNFCe = ReadFile(chaveNFCe, sufixoArq, contingencia);

                    NFCe.ImprimirDanfce("00001", xmlEnviNFCe, "", impressora);
                }
                else
                {
                    NFCe.ImprimirDanfce("00001", xmlNFCe, "", impressora);
                }

                resultado.Sucesso = true;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                resultado = new ResultadoOperacao(false)
                {
                    Mensagem = "Não foi possível realizar a impressão da NFCe.",
                    InfoDados = "Info: " + ex.Message
                };
            }

            return resultado;
        }

        public ResultadoOperacao ExportarNFCePDF(string xmlNFCe, string chaveNFCe, bool contingencia = false)
        {
            // Follows the same key-or-XML rule as ImprimirNFCe, but exports instead of printing.
            var resultado = new ResultadoOperacao(false);
            try
            {
                if (chaveNFCe != "")
                {
                    string sufixoArq = !contingencia ? "-nfce" : "-nfce-contingencia";
                    string xmlEnviNFCe = ReadFile(chaveNFCe, sufixoArq, contingencia);

                    NFCe.ExportarDanfce("00001", xmlEnviNFCe, "", 1, "");
                }
                else
                {
                    NFCe.ExportarDanfce("00001", xmlNFCe, "", 1, "");
                }

                resultado.Sucesso = true;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                resultado = new ResultadoOperacao(false)
                {
                    Mensagem = "Não foi possível exportar a NFCe em formato PDF.",
                    InfoDados = "Info: " + ex.Message
                };
            }

            return resultado;
        }
        public ResultadoOperacao VisualizarNFCe(string xmlNFCe, string chaveNFCe, bool contingencia = false)
        {
            // Follows the same key-or-XML rule as ImprimirNFCe, but opens a preview.
            var resultado = new ResultadoOperacao(false);
            try
            {
                if (chaveNFCe != "")
                {
                    string sufixoArq = !contingencia ? "-nfce" : "-nfce-contingencia";
                    string xmlEnviNFCe = ReadFile(chaveNFCe, sufixoArq, contingencia);
                    NFCe.VisualizarDanfce("00001", xmlEnviNFCe, "");
                }
                else
                {
                    NFCe.VisualizarDanfce("00001", xmlNFCe, "");
                }

                resultado.Sucesso = true;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                resultado = new ResultadoOperacao(false)
                {
                    Mensagem = "Não foi possível realizar a visualização da NFCe.",
                    InfoDados = "Info: " + ex.Message
                };
            }

            return resultado;
        }
        /// <summary>
        /// Unlike the other methods, this one does not log the exception; only the message reaches
        /// the result.
        /// </summary>
        public ResultadoOperacao EnviarEmailNFCe(string chaveNFCe)
        {
            var resultado = new ResultadoOperacao(false);
            try
            {
                // Asks for the PDF receipt to be attached before sending the stored note to the
                // recipient.
                NFCe.AnexarDAMFCEPDF = true;
                NFCe.EnviarNotaDestinatario(chaveNFCe, "", "");

                resultado.Sucesso = true;
            }
            catch (Exception ex)
            {
                resultado = new ResultadoOperacao(false)
                {
                    Mensagem = "Não foi possível enviar o email da NFCe.",
                    InfoDados = "Info: " + ex.Message
                };
            }

            return resultado;
        }

        public SingleResponse<string> ConverterTx2ParaXml(string tx2)
        {
            SingleResponse<string> response;

            try
            {
                Logger?.WriteInfo("Componente NFCe - Convertendo Tx2 em XML");

                // Parses TX2 text into NFC-e XML. A successful result is also loaded into xDoc.
                string retorno = NFCe.ConverterLoteParaXml(tx2, LayoutConv.lkTXTDataSet, "pl_009");
                xDoc.LoadXml(retorno);
                response = new SingleResponse<string> { Message = descricaoTS + "Converção Tx2 para XML realizada", Model = retorno };
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<string>(false, descricaoTS + "Ocorreu um erro ao converter Tx2 em XML: " + ex.GetInnerMostExceptionMessage());
            }

            return response;
        }

        public SingleResponse<string> CancelarNFCe(MelvoLix.CancelamentoParam param)
        {
            SingleResponse<string> response;

            try
            {
                Logger?.WriteInfo("Componente NFCe - Cancelando a nota");

                // The event time is the local clock in "yyyy-MM-ddTHH:mm:ss" form with no offset;
                // the time zone goes in separately through param.FusoHorario.
                string retorno = NFCe.CancelarNF(param.Chave, param.Protocolo, param.Justificativa, System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"), 1, param.FusoHorario, "0001");
                xDoc.LoadXml(retorno);

                response = new SingleResponse<string> { Message = descricaoTS + "Cancelamento da nota realizado", Model = retorno };
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<string>(false, descricaoTS + "Ocorreu um erro ao cancelar a nota: " + ex.GetInnerMostExceptionMessage());
            }
            return response;
        }

        /// <summary>
        /// Runs the full emission flow: status check, TX2 conversion, signing, then sending or
        /// contingency storage. It retries up to three times, five seconds apart. On success it
        /// returns xDoc, which holds either the SEFAZ response or the synthetic contingency XML. On
        /// an exception it returns an XML-like message with cStat 8888 and the key known so far,
        /// which is empty if the failure came before signing.
        /// </summary>
        public SingleResponse<string> EmitirNFCe(string tx2, bool reenvioNF = false)
        {
            SingleResponse<string> response;
            String chaveNF = "";
            try
            {
                Logger?.WriteInfo("Componente NFCe - Iniciando emissão da nota");

                // Writes the current component settings to nfceConfig.ini under the Logs\Fiscal
                // folder before each emission.
                NFCe.SaveConfig(PathHelper.AppDataFolder + @"\Logs\Fiscal\nfceConfig.ini");

                bool contigenciaK = false;
                int maxRetries = 3;
                int retryInterval = 5000;
                SingleResponse<string> respConvTx2 = null;
                SingleResponse<string> respAssinaXml = null;
                SingleResponse<string> respEnvio = null;
                SingleResponse<string> respConsultSitu = null;
                SingleResponse<string> respConsultChave = null;

                // The loop also ends without a break after the third attempt; the response is then
                // still built as a success from whatever xDoc holds.
                for (int attempt = 1; attempt <= maxRetries; attempt++)
                {
                    // From the second attempt on, the note signed earlier may already have reached
                    // SEFAZ. Its key is queried first so that it is not sent again.
                    if (attempt > 1 && respAssinaXml != null && respAssinaXml.Model != null)
                    {
                        chaveNF = RetornaChaveNF(respAssinaXml.Model);
                        respConsultChave = ConsultarNFCe(chaveNF);
                        // Takes the first status code in the query return. On 100 or 150 the loop
                        // stops with no resend. A non-numeric code makes Convert.ToInt16 throw
                        // into the outer catch.
                        if (respConsultChave != null && respConsultChave.Success && Convert.ToInt16(RetornaCodigoStatusSefaz(respConsultChave.Model)[0]).In(new[] { (short)100, (short)150 }))
                        {
                            string identificador = chaveNF + "-env-sinc-lot";
                            // Looks for the newest send and status log files for this key in the
                            // error log folder. The destination XML is generated only when both
                            // are found; otherwise the loop just stops.
                            string arquivoEnvio = EncontrarArquivoMaisRecente(NFCe.DiretorioLogErro, identificador);
                            identificador = chaveNF + "-sit";
                            string arquivoConsult = EncontrarArquivoMaisRecente(NFCe.DiretorioLogErro, identificador);

                            if (string.IsNullOrEmpty(arquivoEnvio) || string.IsNullOrEmpty(arquivoConsult))
                                break;

                            var respXmlDestinatario = GerarXMLEnvioDestinatario(chaveNF, arquivoEnvio, arquivoConsult);

                            break;
                        }
                    }

                    // Reset on every attempt, so only the status check in this attempt decides
                    // between sending and contingency.
                    contigenciaK = false;

                    // A resend skips the status check entirely, so contigenciaK stays false and
                    // the note is always sent online.
                    if (!reenvioNF)
                    {
                        respConsultSitu = RetornaStatusSefaz();
                        if (respConsultSitu == null || !respConsultSitu.Success)
                        {

                            // A failed status call switches to contingency only when its message,
                            // lowercased with accents removed, says the server name could not be
                            // resolved. Any other failure is rethrown.
                            if (!Helper.RemoverAcentuacao(respConsultSitu.ErrorMessage.Trim().ToLower()).Contains("nome ou o endereco do servidor nao pode ser resolvido"))
                            {
                                throw new ResponseException(respConsultSitu);
                            }
                            else
                            {
                                contigenciaK = true;
                            }
                        }
                        else if (respConsultSitu.Model != null && 
                                !Convert.ToInt16(RetornaCodigoStatusSefaz(respConsultSitu.Model)[0]).In(new[]{(short)107}))
                        {
                            // The status call worked but the first code is not 107, so the note
                            // goes to contingency as well.
                            contigenciaK = true;
                        }

                        if (contigenciaK)
                        {
                            // Sets every tpEmis_B22 value to 9. If the TX2 text has no such line,
                            // neither replacement changes anything.
                            tx2 = Regex.Replace(tx2, @"tpEmis_B22=\d+", $"tpEmis_B22=9");
                            string dataContingencia = DateTime.Now.ToString(@"yyyy-MM-ddTHH:mm:sszzz");
                            string justificativaContingencia = "Entrou em contingência offline devido à falha de comunicação com a SEFAZ.";
                            // Adds the contingency time (current local time with UTC offset) and a
                            // fixed reason as new lines right after each tpEmis_B22=9.
                            tx2 = Regex.Replace(tx2, @"(tpEmis_B22=9)", $"$1\ndhCont_B28={dataContingencia}\nxJust_B29={justificativaContingencia}");
                        }
                    }

                    // Conversion and signing are redone on every attempt, so the key comes from
                    // the latest signed XML.
                    respConvTx2 = ConverterTx2ParaXml(tx2);

                    if (respConvTx2 == null || !respConvTx2.Success)
                        throw new ResponseException(respConvTx2);

                    respAssinaXml = AssinaXmlNota(respConvTx2.Model);

                    if (respAssinaXml == null || !respAssinaXml.Success)
                        throw new ResponseException(respAssinaXml);

                    if (!contigenciaK)
                    {
                        chaveNF = RetornaChaveNF(respAssinaXml.Model);
                        respEnvio = EnviarNFCe(respAssinaXml.Model);

                        if (respEnvio == null || !respEnvio.Success)
                            throw new ResponseException(respEnvio);

                        // A non-empty send return ends the loop. An empty one falls through to the
                        // wait and the next attempt.
                        if (!string.IsNullOrEmpty(respEnvio.Model))
                            break;
                    }
                    else
                    {
                        // Saves the signed XML to disk and replaces xDoc with a synthetic cStat
                        // 999 return, which becomes the response Model below.
                        GravarXmlContingenciaNFCe(respAssinaXml.Model, respConsultSitu.ErrorMessage);
                        break;
                    }

                    if (attempt < maxRetries)
                    {
                        Thread.Sleep(retryInterval);
                    }
                }

                // The message names contingency from the flag of the last attempt; Model is
                // whatever xDoc held at the end.
                response = new SingleResponse<string>
                {
                    Message = descricaoTS + "Emissão" + (!contigenciaK ? " da nota realizada" : " em contingência Offline"),
                    Model = xDoc.InnerXml.ToString()
                };
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<string>(false, "<retEnv><chNFe>" + chaveNF + "</chNFe><cStat>8888</cStat><xMotivo>" + ex.GetInnerMostExceptionMessage() + "</xMotivo></retEnv>");
            }

            return response;
        }

        /// <summary>
        /// Overwrites {folder}ContingenciaNFCe\{key}-nfce-contingencia.xml with the signed XML,
        /// creating the folder if needed. It then loads into xDoc a return built from errorMessage,
        /// code 999 and the key, and returns the file path.
        /// </summary>
        private string GravarXmlContingenciaNFCe(string xmlNFCe, string errorMessage)
        {
            // The folder name is appended straight to the destination folder, so that setting
            // needs a trailing backslash to form a subfolder.
            string folderXMLContingNFCe = NFCe.DiretorioXmlDestinatario + @"ContingenciaNFCe\";

            if (!Directory.Exists(folderXMLContingNFCe))
                Directory.CreateDirectory(folderXMLContingNFCe);

            string chaveNFCe = RetornaChaveNF(xmlNFCe);
            string nomeArqContingNFCe = folderXMLContingNFCe + chaveNFCe + "-nfce-contingencia.xml";

            
            // Passing false to StreamWriter truncates any earlier file for the same key.
            using (StreamWriter sw = new StreamWriter(nomeArqContingNFCe, false))
            {
                sw.Write(xmlNFCe);
            }

            xDoc.LoadXml("<retEnviNFe><xRetornoErroComunicacao>" + errorMessage.Trim() + "</xRetornoErroComunicacao><cStat>999</cStat><xMotivo>Registrada como Contingencia Offline</xMotivo><chNFe>" + chaveNFCe + "</chNFe></retEnviNFe>");

            return nomeArqContingNFCe;
        }

        /// <summary>
        /// Sends a note that was stored in contingency. A non-empty key makes the method reload the
        /// stored file and ignore xmlNFCe. Before each send it queries the key, so a note SEFAZ
        /// already holds is reported as authorized and not sent again.
        /// </summary>
        public SingleResponse<string> AutorizarEmContingencia(string xmlNFCe, string chaveNFCe)
        {
            SingleResponse<string> response;

            try
            {
                Logger?.WriteInfo("Componente NFCe - Autorização contingência. Emitindo a nota");

                if (chaveNFCe != "")
                    xmlNFCe = ReadFile(chaveNFCe, "-nfce-contingencia", true);

                if (xmlNFCe == null)
                    throw new ResponseException("XML da NFCe em contingência não encontrado!");

                int maxRetries = 3;
                int retryInterval = 5000;
                bool autorizado = false;
                SingleResponse<string> respEnvio = null;
                SingleResponse<string> respConsultChave = null;

                // Up to three attempts, five seconds apart. Only a failed send throws; an empty
                // send return leads to another attempt.
                for (int attempt = 1; attempt <= maxRetries; attempt++)
                {
                    // An empty key gets the synthetic 7777 return from ConsultarNFCe. That code is
                    // outside 100/150, so the stored XML is sent directly.
                    respConsultChave = ConsultarNFCe(chaveNFCe);

                    // On status 100 or 150 the note counts as authorized. The destination XML is
                    // generated only if both log files exist, but autorizado is set either way.
                    if (respConsultChave != null && respConsultChave.Success && Convert.ToInt16(RetornaCodigoStatusSefaz(respConsultChave.Model)[0]).In(new[] { (short)100, (short)150 }))
                    {
                        string identificador = chaveNFCe + "-env-sinc-lot";
                        string arquivoEnvio = EncontrarArquivoMaisRecente(NFCe.DiretorioLogErro, identificador);

                        identificador = chaveNFCe + "-sit";
                        string arquivoConsult = EncontrarArquivoMaisRecente(NFCe.DiretorioLogErro, identificador);

                        if (!string.IsNullOrEmpty(arquivoEnvio) && !string.IsNullOrEmpty(arquivoConsult))
                        {
                            var respXmlDestinatario = GerarXMLEnvioDestinatario(chaveNFCe, arquivoEnvio, arquivoConsult);
                        }

                        autorizado = true;
                        break;
                    }

                    // After this call xDoc holds the send return, which becomes the response
                    // Model; on the authorized path it holds the query return instead.
                    respEnvio = EnviarNFCe(xmlNFCe);

                    if (respEnvio == null || !respEnvio.Success)
                        throw new ResponseException(respEnvio);

                    if (!string.IsNullOrEmpty(respEnvio.Model))
                        break;
                    
                    if (attempt < maxRetries)
                        Thread.Sleep(retryInterval);
                }

                // Uses the same fallback as EmitirNFCe: if all attempts end without a break,
                // success is still reported with the current xDoc.
                response = new SingleResponse<string>
                {
                    Message = (autorizado) ? "Nota em contingência já autorizada. Status da nota atualizado." : "Emissão da nota em contingência realizada com sucesso.",
                    Model = xDoc.InnerXml.ToString()
                };
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<string>(false, descricaoTS + "Ocorreu um erro ao emitir a NFCe: " + ex.GetInnerMostExceptionMessage());
            }

            return response;
        }


        public SingleResponse<string> InutilizarNF(ParametrosInutilizacaoNF paramInut)
        {
            SingleResponse<string> response;
            try
            {
                Logger?.WriteInfo("Componente NFCe - Inutilizando a nota");

                // Voids numbers NotaInicial through NotaFinal for the given year and series. It
                // always uses model "65" and the CNPJ already set on the component, so LoadConfig
                // must have run first.
                string result = NFCe.InutilizarNF(string.Empty, paramInut.Ano.ToString(), NFCe.CNPJ, "65", paramInut.Serie.ToString(), paramInut.NotaInicial.ToString(), paramInut.NotaFinal.ToString(), paramInut.Justificativa);
                
                if (result == null)
                    throw new ResponseException(result);

                // A return that is not XML throws here and becomes a failure response.
                xDoc.LoadXml(result);

                response = new SingleResponse<string>() { Message = descricaoTS + "Inutilização das NFCes realizada com sucesso", Model = xDoc.InnerXml.ToString() };
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new SingleResponse<string>(false, descricaoTS + "Ocorreu um erro ao tentar inutilizar NFCes: " + ex.GetInnerMostExceptionMessage());
            }

            return response;
        }

        /// <summary>
        /// Writes the XML under EnvioNFCe with the "-env-sinc-lot" name, overwriting any earlier
        /// file. This is the same suffix that the retry paths search for in the log folder.
        /// </summary>
        private string GravarXmlEnvioNFCe(string xmlNFCe)
        {
            string folderXMLEnvioNFCe = NFCe.DiretorioXmlDestinatario + @"EnvioNFCe\";

            if (!Directory.Exists(folderXMLEnvioNFCe))
                Directory.CreateDirectory(folderXMLEnvioNFCe);

            string chaveNFCe = RetornaChaveNF(xmlNFCe);
            string nomeArqEnvioNFCe = folderXMLEnvioNFCe + chaveNFCe + "-env-sinc-lot.xml";
            using (StreamWriter sw = new StreamWriter(nomeArqEnvioNFCe, false))
            {
                sw.Write(xmlNFCe);
            }
            return nomeArqEnvioNFCe;
        }

        /// <summary>
        /// Writes the query XML under ConsultaNFCe with the "-sit" name for the given key,
        /// overwriting any earlier file, and returns the path.
        /// </summary>
        private string GravarXmlConsultaNFCe(string chaveNF, string xmlNFCe)
        {
            string folderXMLConsultaNFCe = NFCe.DiretorioXmlDestinatario + @"ConsultaNFCe\";

            if (!Directory.Exists(folderXMLConsultaNFCe))
                Directory.CreateDirectory(folderXMLConsultaNFCe);

            string nomeArqConsultaNFCe = folderXMLConsultaNFCe + chaveNF + "-sit.xml";
            using (StreamWriter sw = new StreamWriter(nomeArqConsultaNFCe, false))
            {
                sw.Write(xmlNFCe);
            }

            return nomeArqConsultaNFCe;
        }

        /// <summary>
        /// Combines a send file and a status file for one key into the recipient XML. EmitirNFCe
        /// and AutorizarEmContingencia call it once a query shows the note was accepted.
        /// </summary>
        public SingleResponse<string> GerarXMLEnvioDestinatario(string chaveNF, string nomeArqEnv, string nomeArqCon)
        {
            try
            {
                Logger?.WriteInfo("Componente NFCe - Gravando o XML destinatário da nota");

                NFCe.GerarXMLEnvioDestinatario(chaveNF, nomeArqEnv, nomeArqCon, "");
                return new SingleResponse<string> { Message = descricaoTS + "XML destinatário gravado com sucesso.", Model = "XML destinatário gravado com sucesso." };
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<string>(false, descricaoTS + "Ocorreu um erro ao gravar o XML destinatário a NFCe: " + ex.GetInnerMostExceptionMessage());
            }
        }
    }
}
