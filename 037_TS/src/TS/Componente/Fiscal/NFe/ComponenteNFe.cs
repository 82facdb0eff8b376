/*
 * Wraps a fiscal NFe component object handed in at construction. It configures that object from a
 * dictionary and exposes emission, status and key queries, cancellation, number voiding and DANFE
 * print, export, view and email as calls that mostly return response objects instead of throwing.
 * The shared XmlDocument xDoc holds the last XML received, so call order matters. Inicializar must
 * run first to create it and load the configuration. ConsultarRecibo reads the receipt number from
 * whatever EnviarNFe just loaded into it. EnviarNFe converts TX2 to XML, signs and sends it, and
 * retries on certain status codes, checking the key before resending.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using Consumer.Common;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.CommonObjects.Resultados;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using MelvoLix;
using NFeDataSetX;
using NFeX;

namespace TS.Componente.Fiscal.NFe
{
	public class ComponenteNFe : ComponenteBase
	{
		/// <summary>
		/// Prefix placed before the Message text of the SingleResponse results built here.
		/// </summary>
		private readonly string descricaoTS = "Componente NFe TS. ";

		/// <summary>
		/// Replaced by most operations with the latest XML they produce or receive. It stays null
		/// until Inicializar runs, so earlier calls that load XML fail inside their catch blocks.
		/// </summary>
		public XmlDocument xDoc;

		public spdNFeX NFe;

		private spdNFeDataSetX NFeDataSet;

		/// <summary>
		/// Sent as the software house identity in LoadConfig, before any other configuration is
		/// applied.
		/// </summary>
		private readonly string cnpjConsumer;

		[DllImport("kernel32.dll")]
		private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

		[DllImport("kernel32.dll")]
		private static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

		public ComponenteNFe(ParametroServicoComponenteNFe param, ILogger logger)
			: base(logger)
		{
			NFe = param.NFe;
			NFeDataSet = param.NFeDataSet;
			cnpjConsumer = param.CnpjConsumer;
		}

		/// <summary>
		/// Creates xDoc before loading the configuration, so the buffer exists even when
		/// configuration fails. A missing dictionary key surfaces here as a failed
		/// ExecutionResponse rather than an exception.
		/// </summary>
		public IExecutionResponse Inicializar(Dictionary<string, string> dadosConfig)
		{
			try
			{
				xDoc = new XmlDocument();
				Logger?.WriteInfo("Componente NFe - Inicializando o componente NFe");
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
		/// Sets fixed install and log paths first, then values from the dictionary. Every key read
		/// here is read unconditionally, so a dictionary lacking any of them throws
		/// KeyNotFoundException.
		/// </summary>
		private void CarregarConfig(Dictionary<string, string> dadosConfig)
		{
			NFe.DiretorioTemplates = "C:\\Program Files\\TecnoSpeed\\NFe\\Arquivos\\Templates\\";
			NFe.DiretorioEsquemas = "C:\\Program Files\\TecnoSpeed\\NFe\\Arquivos\\Esquemas\\";
			NFe.DiretorioLogErro = PathHelper.AppDataFolder + "\\Logs\\Fiscal\\LogsNFe\\";
			NFe.DiretorioLog = PathHelper.AppDataFolder + "\\Logs\\Fiscal\\LogsNFe\\";
			NFe.DiretorioXmlDestinatario = PathHelper.XMLDestinatarioNFeFolder;
			NFe.ArquivoServidoresHom = "C:\\Program Files\\TecnoSpeed\\NFe\\Arquivos\\nfeServidoresHom.ini";
			NFe.ArquivoServidoresProd = "C:\\Program Files\\TecnoSpeed\\NFe\\Arquivos\\nfeServidoresProd.ini";
			NFe.AtualizarArquivoServidores = true;
			NFe.DiretorioLicense = PathHelper.AppDataFolder;
			NFe.HttpLibs = dadosConfig["HttpLibsRecursos"];
			NFe.NomeCertificado = dadosConfig["NomeCertificado"];
			NFe.CNPJ = Helper.RetornaNumerosApenas(dadosConfig["CNPJ"]);
			NFe.UF = dadosConfig["UF"];
			// The configured integer is cast to the Ambiente enum; the next line reuses it, cast
			// through byte to TiposAmbiente, for the base-class check.
			NFe.Ambiente = (Ambiente)Helper.ToInt32(dadosConfig["Ambiente"]);
			// A CSRT pair is set only when the base-class check passes and the UF is PR.
			// Production gets id 02 and any other environment gets id 01.
			if (InformarDadosResponsavelTecnico(dadosConfig["UF"].ToUpper(), (TiposAmbiente)(byte)NFe.Ambiente) && dadosConfig["UF"].ToUpper() == "PR")
			{
				if (NFe.Ambiente == Ambiente.akProducao)
				{
					NFe.IdCSRT = "02";
					NFe.CSRT = "CSRT_PRODUCAO_PLACEHOLDER";
				}
				else
				{
					NFe.IdCSRT = "01";
					NFe.CSRT = "CSRT_HOMOLOGACAO_PLACEHOLDER";
				}
			}
			// This runs after the UF block, so with a debugger attached it replaces any pair
			// chosen above, whatever the UF.
			if (Debugger.IsAttached)
			{
				NFe.IdCSRT = "03";
				NFe.CSRT = "CSRT_DEBUG_PLACEHOLDER";
			}
			// A non-empty value overrides the PathHelper default assigned earlier. ReadFile builds
			// its paths from this folder.
			if (Helper.ToStringOrEmptyString(dadosConfig["DiretorioXmlDestinatarioNFe"]) != "")
			{
				NFe.DiretorioXmlDestinatario = dadosConfig["DiretorioXmlDestinatarioNFe"];
			}
			if (Helper.ToStringOrEmptyString(dadosConfig["DiretorioLogoNFe"]) != "")
			{
				NFe.LogotipoEmitente = dadosConfig["DiretorioLogoNFe"];
			}
		}

		public SingleResponse<string[]> RetornaListaCertificados()
		{
			try
			{
				Logger?.WriteInfo("Componente NFe - Consulta de certificados");
				// The component returns names joined by "|". An empty listing splits into a
				// one-element array holding an empty string.
				string[] model = NFe.ListarCertificados("|").Split('|');
				return new SingleResponse<string[]>
				{
					Message = descricaoTS + "Consulta de certificados realizada",
					Model = model
				};
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<string[]>
				{
					Success = false,
					Message = descricaoTS + "Ocorreu um erro ao realizar a consulta de certificados: " + ex.GetInnerMostExceptionMessage(),
					Model = null
				};
			}
		}

		/// <summary>
		/// Builds the path as folder, optional contingency subfolder, name, suffix and ".xml". For
		/// example, key K with "-nfe" and no contingency gives DiretorioXmlDestinatario +
		/// "K-nfe.xml". It replaces xDoc's contents, and load errors propagate to the caller.
		/// </summary>
		public string ReadFile(string Arquivo, string extencao, bool contingencia = false)
		{
			string filename = NFe.DiretorioXmlDestinatario + (contingencia ? "\\ContingenciaNFe\\" : "") + Arquivo + extencao + ".xml";
			xDoc.Load(filename);
			return xDoc.InnerXml;
		}

		/// <summary>
		/// The software house must be configured before the remaining settings are applied.
		/// </summary>
		public void LoadConfig(Dictionary<string, string> dadosConfig)
		{
			NFe.ConfigurarSoftwareHouse(cnpjConsumer, "SOFTWARE_HOUSE_TOKEN_PLACEHOLDER");
			CarregarConfig(dadosConfig);
		}

		public SingleResponse<string> RetornaStatusSefaz()
		{
			try
			{
				string model = NFe.StatusDoServico();
				return new SingleResponse<string>
				{
					Message = descricaoTS + "Consulta status Sefaz realizada",
					Model = model
				};
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<string>(success: false, descricaoTS + "Ocorreu um erro ao realizar a consulta do Status Sefaz: " + ex.GetInnerMostExceptionMessage());
			}
		}

		public SingleResponse<string> AssinaXmlNota(string xmlNFe)
		{
			try
			{
				Logger?.WriteInfo("Componente NFe - Assinando XML da nota");
				xmlNFe = NFe.AssinarNota(xmlNFe);
				return new SingleResponse<string>
				{
					Message = descricaoTS + "Assinatura xml nota realizada",
					Model = xmlNFe
				};
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<string>(success: false, descricaoTS + "Ocorreu um erro ao assinar XML da nota: " + ex.GetInnerMostExceptionMessage());
			}
		}

		public SingleResponse<string> ConverterTx2ParaXml(string tx2)
		{
			try
			{
				Logger?.WriteInfo("Componente NFe - Convertendo Tx2 em XML");
				// Loading the converted text into xDoc makes malformed output throw, so it is
				// reported as a failed response.
				string text = NFe.ConverterLoteParaXML(tx2, LayoutConv.lkTx2, "pl_009");
				xDoc.LoadXml(text);
				return new SingleResponse<string>
				{
					Message = descricaoTS + "Converção Tx2 para XML realizada",
					Model = text
				};
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<string>(success: false, descricaoTS + "Ocorreu um erro ao converter Tx2 em XML: " + ex.GetInnerMostExceptionMessage());
			}
		}

		/// <summary>
		/// Makes at most three attempts. Each attempt converts and signs the TX2 again, then sends
		/// it synchronously or, after a 776, as a batch followed by a receipt query. Codes 105 and
		/// 776 cause a retry after a 5-second pause; any other code ends the loop. The result is
		/// whatever XML xDoc last received, even after three 105s in a row.
		/// </summary>
		public SingleResponse<string> EnviarNFe(string tx2)
		{
			string text = "";
			try
			{
				Logger?.WriteInfo("Componente NFe - Emitindo NFe");
				// Writes the current component configuration to an ini file under the logs folder
				// on every emission.
				NFe.SaveConfig(PathHelper.AppDataFolder + "\\Logs\\Fiscal\\nfeConfig.ini");
				int num = 3;
				int millisecondsTimeout = 5000;
				string[] array = new string[2] { "", "" };
				bool flag = true;
				SingleResponse<string> singleResponse = null;
				SingleResponse<string> singleResponse2 = null;
				SingleResponse<string> singleResponse3 = null;
				for (int i = 1; i <= num; i++)
				{
					// Before resending, queries the key of the previous signed XML. For example,
					// if attempt 1 returned 105 but the key now reports 100 or 150, the loop stops
					// and the query response in xDoc is returned.
					if (i > 1 && singleResponse2 != null && singleResponse2.Model != null)
					{
						text = RetornaChaveNF(singleResponse2.Model);
						singleResponse3 = ConsultarNFe(text);
						if (singleResponse3 != null && singleResponse3.Success)
						{
							array = RetornaCodigoStatusSefaz(singleResponse3.Model);
							if (Convert.ToInt16(array[0]).In(100, 150))
							{
								break;
							}
						}
					}
					singleResponse = ConverterTx2ParaXml(tx2);
					if (singleResponse == null || !singleResponse.Success)
					{
						throw new ResponseException(singleResponse);
					}
					singleResponse2 = AssinaXmlNota(singleResponse.Model);
					if (singleResponse2 == null || !singleResponse2.Success)
					{
						throw new ResponseException(singleResponse2);
					}
					string text2 = string.Empty;
					// The key is taken before sending, so the error XML in the catch block can
					// carry it.
					text = RetornaChaveNF(singleResponse2.Model);
					if (flag)
					{
						text2 = NFe.EnviarNFSincrono("0001", singleResponse2.Model, false);
						xDoc.LoadXml(text2);
						if (Helper.ToStringOrEmptyString(text2) == null)
						{
							throw new ResponseException(text2);
						}
						array = RetornaCodigoStatusSefaz(text2);
					}
					else
					{
						// Once a 776 has cleared the flag, all later attempts use this batch path.
						text2 = NFe.EnviarNF("0001", singleResponse2.Model, false);
						xDoc.LoadXml(text2);
						// A batch reply containing cStat 452 is treated as a failure and ends
						// emission through the catch block.
						if (Helper.ToStringOrEmptyString(text2) == null || text2.Contains("<cStat>452</cStat>"))
						{
							throw new ResponseException(text2);
						}
						// ConsultarRecibo reads nRec from xDoc, so it depends on the batch reply
						// having just been loaded above.
						SingleResponse<string> singleResponse4 = ConsultarRecibo();
						if (singleResponse4 == null || !singleResponse4.Success)
						{
							throw new ResponseException(singleResponse4);
						}
						array = RetornaCodigoStatusSefaz(singleResponse4.Model);
					}
					if (Convert.ToInt16(array[0]).In(105) || Convert.ToInt16(array[0]).In(776))
					{
						if (Convert.ToInt16(array[0]).In(776))
						{
							flag = false;
						}
						// No pause follows the last attempt, because the loop would exit anyway.
						if (i < num)
						{
							System.Threading.Thread.Sleep(millisecondsTimeout);
						}
						continue;
					}
					break;
				}
				return new SingleResponse<string>
				{
					Message = descricaoTS + "Emissão da nota realizada com sucesso",
					Model = xDoc.InnerXml.ToString()
				};
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				// Failures are returned as synthetic XML with cStat 8888 and the key, if one was
				// extracted. If conversion failed on the first attempt, chNFe is empty.
				return new SingleResponse<string>(success: false, "<retEnv><chNFe>" + text + "</chNFe><cStat>8888</cStat><xMotivo>Erro ao emitir a NFe: " + ex.GetInnerMostExceptionMessage() + ". Por favor, aguarde 180 segundos e tente novamente.</xMotivo></retEnv>");
			}
		}

		public SingleResponse<string> ConsultarRecibo()
		{
			try
			{
				Logger?.WriteInfo("Componente NFe - Consultando o recibo da nota");
				// If xDoc has no nRec element, Item(0) is null and the resulting exception becomes
				// a failed response.
				string innerText = xDoc.GetElementsByTagName("nRec").Item(0).InnerText;
				string text = NFe.ConsultarRecibo(innerText);
				xDoc.LoadXml(text);
				return new SingleResponse<string>
				{
					Message = descricaoTS + "Consulta do recibo realizada",
					Model = text
				};
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<string>(success: false, descricaoTS + "Ocorreu um erro ao consultar o recibo da nota: " + ex.GetInnerMostExceptionMessage());
			}
		}

		public SingleResponse<string> ConsultarNFe(string chaveNFe)
		{
			try
			{
				Logger?.WriteInfo("Componente NFe - Consultando NFe");
				// Only keys of exactly 44 characters after trimming are queried. Any other length
				// returns a fixed cStat 7777 XML without contacting the service and leaves xDoc
				// unchanged.
				if (chaveNFe.Trim().Length == 44)
				{
					string text = NFe.ConsultarNF(chaveNFe);
					xDoc.LoadXml(text);
					return new SingleResponse<string>
					{
						Message = descricaoTS + "Consulta NFe realizada",
						Model = text
					};
				}
				return new SingleResponse<string>
				{
					Message = descricaoTS + "Consulta NFe realizada",
					Model = "<retEnv><cStat>7777</cStat><xMotivo>Erro ao consultar a NFe: Rejeição manual: Chave inválida</xMotivo></retEnv>"
				};
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<string>(success: false, descricaoTS + "Ocorreu um erro ao consultar a NFe: " + ex.GetInnerMostExceptionMessage());
			}
		}

		/// <summary>
		/// A non-empty key reads the saved XML from disk, using the contingency folder and suffix
		/// when requested; an empty key prints the XML passed in instead.
		/// </summary>
		public ResultadoOperacao ImprimirNFe(string xmlNFe, string chaveNFe, string impressora, bool contingencia = false)
		{
			ResultadoOperacao result = new ResultadoOperacao(sucesso: false);
			try
			{
				Logger?.WriteInfo("Componente NFe - Realizando a impressão da NFe");
				if (chaveNFe != "")
				{
					NFe.ImprimirDanfe("00001", ReadFile(chaveNFe, contingencia ? "-nfe-contingencia" : "-nfe", contingencia), "", impressora);
				}
				else
				{
					NFe.ImprimirDanfe("00001", xmlNFe, "", impressora);
				}
				return new ResultadoOperacao(sucesso: true)
				{
					Mensagem = "Impressão da NFe realizada com sucesso.",
					InfoDados = "Info: Sucesso"
				};
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new ResultadoOperacao(sucesso: false)
				{
					Mensagem = "Não foi possível realizar a impressão da NFe.",
					InfoDados = "Info: " + ex.Message
				};
			}
		}

		/// <summary>
		/// Chooses its XML source the same way as ImprimirNFe; only Sucesso is set on success.
		/// </summary>
		public ResultadoOperacao ExportarNFePDF(string xmlNFe, string chaveNFe, bool contingencia = false)
		{
			ResultadoOperacao result = new ResultadoOperacao(sucesso: false);
			try
			{
				if (chaveNFe != "")
				{
					NFe.ExportarDanfe("00001", ReadFile(chaveNFe, contingencia ? "-nfe-contingencia" : "-nfe", contingencia), "", 1, "");
				}
				else
				{
					NFe.ExportarDanfe("00001", xmlNFe, "", 1, "");
				}
				result.Sucesso = true;
				return result;
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new ResultadoOperacao(sucesso: false)
				{
					Mensagem = "Não foi possível exportar a NFe em formato PDF.",
					InfoDados = "Info: " + ex.Message
				};
			}
		}

		/// <summary>
		/// Chooses its XML source the same way as ImprimirNFe.
		/// </summary>
		public ResultadoOperacao VisualizarNFe(string xmlNFe, string chaveNFe, bool contingencia = false)
		{
			ResultadoOperacao result = new ResultadoOperacao(sucesso: false);
			try
			{
				if (chaveNFe != "")
				{
					NFe.VisualizarDanfe("00001", ReadFile(chaveNFe, contingencia ? "-nfe-contingencia" : "-nfe", contingencia), "");
				}
				else
				{
					NFe.VisualizarDanfe("00001", xmlNFe, "");
				}
				result.Sucesso = true;
				return result;
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new ResultadoOperacao(sucesso: false)
				{
					Mensagem = "Não foi possível realizar a visualização da NFe.",
					InfoDados = "Info: " + ex.Message
				};
			}
		}

		/// <summary>
		/// Turns on PDF attachment on the shared component before sending, and the flag stays set
		/// for later calls.
		/// </summary>
		public ResultadoOperacao EnviarEmailNFe(string chaveNFe)
		{
			ResultadoOperacao result = new ResultadoOperacao(sucesso: false);
			try
			{
				NFe.AnexarDanfePDF = true;
				NFe.EnviarNotaDestinatario(chaveNFe, "", "");
				result.Sucesso = true;
				return result;
			}
			catch (Exception ex)
			{
				return new ResultadoOperacao(sucesso: false)
				{
					Mensagem = "Não foi possível enviar o email da NFe.",
					InfoDados = "Info: " + ex.Message
				};
			}
		}

		public SingleResponse<string> CancelarNFe(CancelamentoParam param)
		{
			try
			{
				Logger?.WriteInfo("Componente NFe - Cancelando da NFe");
				// The event time is the local clock formatted without an offset, with the caller's
				// time zone passed separately. If the reply has status 573, the key is queried and
				// that response is returned instead.
				string text = NFe.CancelarNFeEvento(param.Chave, param.Protocolo, param.Justificativa, DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"), 1, param.FusoHorario);
				xDoc.LoadXml(text);
				if (Convert.ToInt16(RetornaCodigoStatusSefaz(text)[0]).In(573))
				{
					text = NFe.ConsultarNF(param.Chave);
					xDoc.LoadXml(text);
				}
				return new SingleResponse<string>
				{
					Message = descricaoTS + "Cancelamento da nota realizado",
					Model = text
				};
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<string>(success: false, descricaoTS + "Ocorreu um erro ao cancelar a nota: " + ex.GetInnerMostExceptionMessage());
			}
		}

		public SingleResponse<string> InutilizarNF(ParametrosInutilizacaoNF paramInut)
		{
			try
			{
				Logger?.WriteInfo("Componente NFe - Inutilizando NFe");
				// Uses the CNPJ already configured on the component rather than a parameter. The
				// year, series and number range are passed as strings.
				string text = NFe.InutilizarNF("", paramInut.Ano.ToString(), NFe.CNPJ, "55", paramInut.Serie.ToString(), paramInut.NotaInicial.ToString(), paramInut.NotaFinal.ToString(), paramInut.Justificativa);
				// A null reply is raised as a ResponseException and returned as a failed response.
				if (text == null)
				{
					throw new ResponseException(text);
				}
				xDoc.LoadXml(text);
				return new SingleResponse<string>
				{
					Message = descricaoTS + "Inutilização das NFes realizada com sucesso",
					Model = xDoc.InnerXml.ToString()
				};
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<string>(success: false, descricaoTS + "Ocorreu um erro ao tentar inutilizar NFes: " + ex.GetInnerMostExceptionMessage());
			}
		}
	}
}
