/*
 * Resends a stored fiscal note, either through the online platform or through a locally installed
 * component, chosen by the emiteNFViaComponente field. GerenciarReenvioOnlineAsync builds the
 * emission content. On the platform path it switches automatic numbering off before the resend and
 * back on after it. It then calls ReenviarNotaOnlineAsync and, on success, records the authorized
 * note through AtualizarNota. ReenviarNotaOnlineAsync converts the content to TX2 text, opens a
 * request record before sending and closes it after, and hands the send to the platform service or
 * to ReenviarNFViaComponente.
 */
using CALVONO.Consumer.Data.Entities;
using TS.Componente.Fiscal;
using TS.Componente.Fiscal.NFCe;
using NFEng = MelvoLix.NFe;
using NFCeEng = MelvoLix.NFCe;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Progress;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Fiscal.Info;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using MelvoLix;
using MelvoLix.Commom;
using MelvoLix.NFe;
using MelvoLix.NFCe;
using Consumer.ServiceAbstractions.Services.Fiscal;
using Consumer.ServiceAbstractions.Services.Fiscal.NFConfigModels;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Consumer.Providers.Application;
using System.Security.AccessControl;
using System.Security.Cryptography;

namespace Consumer.Services.Fiscal.NFCe
{
	public partial class NFCeService : ServiceContext, INotifyProgress, INotifyProgress<ProgressData>
	{
		/// <summary>
		/// Opens a request record before sending and updates it afterwards. On success the record
		/// is finalized with the returned status and message. On a failure after it was opened, it
		/// gets the error text only. Errors come back as failed responses and are not thrown.
		/// </summary>
		private async Task<SingleResponse<RetornoReenvioNFCe>> ReenviarNotaOnlineAsync(
		                                                                            ParametroServicoComponenteNFCe paramSrvCompoTS,
																					 ParametroServicoTecnoSpeed paramServico,
																					 ReenvioParametroNFCe paramReenvio,
																					 MelvoLix.NFe.ConteudoEmissao conteudo)
		{
			// Stays null until the request is created. The error-path update below reads
			// codsolic.Value, and its own try keeps a failure of that update from replacing ret.
			long? codsolic = null;
			// Set only after the success update has been stored. While it is false, the block
			// after the catches writes the error message to the request.
			bool finalizousolicitacao = false;
			string mensagem = null;
			SingleResponse<RetornoReenvioNFCe> ret;
			IExecutionResponse respostasolicitacao;
			MelvoLix.NFe.GeradorTx2 gerador;
			MelvoLix.NFCe.AmbienteNFCe ambiente = null;
			try
			{
				// NFe and NFCe models use GeradorTx2NFeNFCe; any other model uses GeradorTx2Sat.
				if (paramReenvio.ModeloFiscal.VerificarNFeNFCe())
				    gerador = new MelvoLix.NFe.GeradorTx2NFeNFCe();
				else
					gerador = new MelvoLix.NFe.GeradorTx2Sat();
				
				gerador.Conteudo = conteudo;

				// The request is created from the content before any send, so its code exists for
				// both the success update and the error update. If creation fails, the method
				// returns from inside the try, and no request update runs.
				SingleResponse<long> respostasolicitacaoinicial = srvSolicitacao.Adicionar(AcoesNF.ReenviarNota, conteudo);
				if (!respostasolicitacaoinicial.Success)
				{
					ret = respostasolicitacaoinicial.ToSingleResponse<RetornoReenvioNFCe>();
		                                    
		            return ret;
				}
				codsolic = respostasolicitacaoinicial.Model;
				
				// Only the platform path needs an environment with authorization. On the component
				// path ambiente stays null and is not used.
				if (!emiteNFViaComponente)
				{
					ambiente = MelvoLix.NFCe.FactoryNFCe.SelecionarAmbienteOnline(paramServico.TipoAmbiente,
								modeloDocumentoFiscal);
					ambiente.Autorizacao = paramServico.ObterAutorizacao();
				}
				

				// ConverterParaTx2 receives the same flag that picks the sending path, so the TX2
				// text depends on which path will send it.
				var parametros = new DadosEnvioNFCe()
				{
					Grupo = paramServico.Grupo,
					Cnpj  = paramServico.Cnpj,
					ConteudoTx2 = gerador.ConverterParaTx2(emiteNFViaComponente)
				};

				Logger?.WriteInfo("Conteúdo TX2 - Início");
				Logger?.WriteInfo(Environment.NewLine + parametros.ConteudoTx2);
				Logger?.WriteInfo("Conteúdo TX2 - Fim" + Environment.NewLine);

				if (!emiteNFViaComponente)
				{
					var servico = new MelvoLix.NFCe.ServicoTSNFCe(Logger);
					ret = await servico.ReenviarAsync(ambiente, parametros);
				}
				else
				{
					ret = ReenviarNFViaComponente(paramSrvCompoTS, conteudo, parametros);
				}

				// A failed send is turned into a ResponseException. The catch then builds the
				// failure, and the request gets the error message.
				if (!ret.Success)
					throw new ResponseException(ret);

				Logger?.WriteInfo("Retorno: " + ret.Model.MensagemOriginal);

				// Atualizando o status da solicitação
				var dados = new SolicitacaoParam()
				{
					CodigoStatus = ret.Model.CodigoStatus,
					Mensagem = ret.Model.MensagemOriginal,
					Finalizar = true
				};

		        // Finalizar closes the request. If storing this fails, the exception yields a
		        // failed result even though the note was already sent, and the request is then
		        // updated again with the error text.
		        respostasolicitacao = srvSolicitacao.Atualizar(codsolic.Value, dados);

				if (!respostasolicitacao.Success)
					throw new ResponseException(respostasolicitacao);

				finalizousolicitacao = true;
				// Example: note 123 on series 1 gives "Nota fiscal 123 - 1 reenviada com
				// sucesso!".
				ret.Message = $"Nota fiscal {conteudo.nNF_B08} - {conteudo.serie_B07} reenviada com sucesso!";
			}
			catch (ResponseException rex)
			{
				Logger?.WriteError(rex, "Response");
				mensagem = rex.Message;
				ret = new SingleResponse<RetornoReenvioNFCe>(false, mensagem);
			}
			catch (Exception ex)
			{
				Logger?.WriteError(ex, "General");
				mensagem = $"Não foi possível reenviar a nota {conteudo.nNF_B08} - Série {conteudo.serie_B07}: " + ex.GetInnerMostExceptionMessage();
				ret = new SingleResponse<RetornoReenvioNFCe>(false, mensagem);
			}

			// Atualizando a solicitação com erro
			if (!finalizousolicitacao)
			{
				// The error update sets only the message, not Finalizar. Its own failures are only
				// logged, so ret is returned as built by the catches.
				try
				{
					var dados = new SolicitacaoParam()
					{
						Mensagem = mensagem,
					};

					respostasolicitacao = srvSolicitacao.Atualizar(codsolic.Value, dados);
					if (!respostasolicitacao.Success) Logger?.WriteResponse(respostasolicitacao);
				}
				catch (Exception ex)
				{
					Logger?.WriteError(ex, "Atualização de solicitação");
				}
			}

			return ret;
		}

		/// <summary>
		/// Drives a full resend for the stored note codNFInfo. A failure while generating the
		/// content returns before any configuration change or send.
		/// </summary>
		public async Task<IExecutionResponse> GerenciarReenvioOnlineAsync(
		                                                                    ParametroServicoComponenteNFCe paramSrvCompoTS,
																			 ParametroServicoTecnoSpeed paramServico,
																			 ReenvioParametroNFCe paramReenvio,
																			 long codNFInfo)
		{
			ExecutionResponse respostaconfiguracao = null;
			IExecutionResponse respostaatualizacao = null;
			SingleResponse<MelvoLix.Commom.RetornoConsultaNF> respostaconsulta = null;
			
			ModoParametroNFCe modo = null;

			// Seleciona a nota para reenvio
			var conteudoresponse = srvConteudo.GerarConteudoEnvio(codNFInfo, paramReenvio);
			if (!conteudoresponse.Success)
				return conteudoresponse.ToSingleResponse<NotaSalvaViewModel>();
			
			var conteudo = conteudoresponse.Model;
			// The content gets a fresh NFCe model carrying only the platform group, replacing any
			// model already on it.
			conteudo.ConteudoModelo = new MelvoLix.NFe.ConteudoModeloNFCe() { GrupoSaaS = paramServico.Grupo };

			SingleResponse<RetornoReenvioNFCe> respostareenvio;

			if (!emiteNFViaComponente)
			{
				// Atualiza as configurações para enviar como offline
				modo = new ModoParametroNFCe();
				// NumeroAutomatico is set to 0 before the resend and back to 1 after it. If this
				// first change fails, the method returns and nothing is sent.
				modo.Parametros.Add(new KeyValuePair<string, string>("NumeroAutomatico", "0"));

				respostaconfiguracao = await AtualizarConfiguracaoOnlineAsync(paramServico, modo);
				if (!respostaconfiguracao.Success)
					return respostaconfiguracao;

				// Faz o reenvio da nota
				respostareenvio = await this.ReenviarNotaOnlineAsync(paramSrvCompoTS, paramServico, paramReenvio, conteudo);

				// Atualiza as configurações para voltar para online
				modo = new ModoParametroNFCe();
				// The restore to 1 runs whether or not the resend succeeded, since
				// ReenviarNotaOnlineAsync returns failures instead of throwing. Its result
				// replaces respostaconfiguracao, so only this second update can reach the check
				// below.
				modo.Parametros.Add(new KeyValuePair<string, string>("NumeroAutomatico", "1"));

				respostaconfiguracao = await AtualizarConfiguracaoOnlineAsync(paramServico, modo);
			}
			else
			{
				// Faz o reenvio da nota
				respostareenvio = await this.ReenviarNotaOnlineAsync(paramSrvCompoTS, paramServico, paramReenvio, conteudo);
			}

			if (respostareenvio.Success)
			{
				if(!emiteNFViaComponente)
				{
					// Consulta a nota reenviada
					var consulta = new ConsultaParametroNFCe();
					consulta.Campos.AddRange(new[]
					{
						"codnf",
						"serie",
						"nnf",
						"dtemissao",
						"cstat",
						"situacao",
						"chave",
						"nprotcanc",
						"justificativa"
					});

					// The filters combine the returned key, the lot number as codnf, and the
					// AUTORIZADA situation. A null NumeroLote passes a null value for codnf.
					consulta.Filtros.Add(new KeyValuePair<string, string>("chave", respostareenvio.Model.Chave));
					consulta.Filtros.Add(new KeyValuePair<string, string>("codnf", respostareenvio.Model.NumeroLote?.ToString()));
					consulta.Filtros.Add(new KeyValuePair<string, string>("situacao", "AUTORIZADA"));

					respostaconsulta = await ConsultarNotaOnlineAsync(paramServico, consulta);
					// A successful query may still return no items. In that case registro is null
					// and is passed to AtualizarNota as it is.
					if (respostaconsulta.Success)
					{
						// Obtém o registro consultado
						var registro = respostaconsulta.Model.Itens.FirstOrDefault();

						// Atualiza a nota para ficar como prioridade no pedido
						respostaatualizacao = AtualizarNota(paramReenvio.InfoReenvio.CodigoNotaFiscal, paramReenvio.CodigoUsuario, 
							"Reenvio", registro);
					}
				}
				else
				{
					// The component path makes no query. The record is built from the resend
					// return and the emission content, with the situation fixed to the uppercase
					// name of SituacoesNFCe.Autorizado.
					var registro = new DadosNFViewModel("")
					{
						Chave = respostareenvio.Model.Chave,
						Situacao = (SituacoesNFCe.Autorizado).ToString().ToUpper(),
						CodStat = respostareenvio.Model.CodigoStatus,
						NumeroProtocolo = respostareenvio.Model.NumeroProtocolo,
						DataEmissao = conteudo.dhEmi_B09.DateTime,
						ValorTotal = conteudo.vNF_W16
					};

					// Atualiza a nota para ficar como prioridade no pedido
					respostaatualizacao = AtualizarNota(paramReenvio.InfoReenvio.CodigoNotaFiscal, paramReenvio.CodigoUsuario, 
							"Reenvio", registro);
				}
			}

			IExecutionResponse ret;

			// Failures are reported in this order: configuration, query, note update, then the
			// resend response itself. For example, a successful resend followed by a failed
			// restore to NumeroAutomatico 1 returns the configuration failure, although the note
			// was resent. A failed resend with a successful restore returns the resend failure.
			if (respostaconfiguracao != null && !respostaconfiguracao.Success)
			{
				ret = respostaconfiguracao;
			}
			else if (respostaconsulta != null && !respostaconsulta.Success)
			{
				ret = respostaconsulta.ToExecutionResponse();
			}
			else if (respostaatualizacao != null && !respostaatualizacao.Success)
			{
				ret = respostaatualizacao;
			}
			else
			{
				ret = respostareenvio.ToExecutionResponse();
			}

			return ret;
		}

		/// <summary>
		/// Sends the TX2 text through the locally installed component and maps its XML answer to a
		/// RetornoReenvioNFCe. A missing component, a failed start or emit, an unreadable answer, a
		/// non-success status or an exception all give a failed response.
		/// </summary>
		public SingleResponse<RetornoReenvioNFCe> ReenviarNFViaComponente(ParametroServicoComponenteNFCe paramSrvCompoTS, 
																MelvoLix.NFe.ConteudoEmissao conteudo, DadosEnvioNFCe dados)
		{
			SingleResponse<RetornoReenvioNFCe> ret;
			string mensagem = null;
			System.Xml.XmlDocument xDoc;

			try
			{
				if (paramSrvCompoTS is null)
				{
					throw new Exception("O Componente Fiscal NFCe da TecnoSpeed não está instalado! Faça a instalação antes de prosseguir.");
				}
				
				xDoc = new System.Xml.XmlDocument();
				var servicoComponenteNFCe = new ComponenteNFCe(paramSrvCompoTS, Logger);
				// The component is started with the configuration for the service's codigoEstacao
				// field. This must pass before anything is emitted.
				var parametrosInicializacao = parametrosComponenteTS.RetornaDadosConfig(codigoEstacao);
				servicoComponenteNFCe.Inicializar(parametrosInicializacao).ThrowWhenFalse();

				var responseEmitir = servicoComponenteNFCe.EmitirNFCe(dados.ConteudoTx2, true);
				// The XML answer is read from the component's xDoc after the emit call. It
				// replaces the empty document created above.
				xDoc = servicoComponenteNFCe.xDoc;

				if (responseEmitir is null || !responseEmitir.Success)
				{
					throw new ResponseException(responseEmitir);
				}

				// The return starts as a failure with default texts and the raw XML as
				// MensagemOriginal. Its fields are overwritten only once the XML has been parsed.
				var retornoReenvioNota = new RetornoReenvioNFCe();
				retornoReenvioNota.Sucesso = false;
				retornoReenvioNota.TipoErro = "Tipo de retorno inválido";
				retornoReenvioNota.Mensagem = "Não possível realizar o tratamento do retorno.";
				retornoReenvioNota.MensagemOriginal = xDoc.InnerXml.ToString();

				var tratativaRetorno = new TratamentoRetornoEnvioComponente(Logger, xDoc.InnerXml.ToString());
				var response = tratativaRetorno.TratarRetornoEnvioComponente();

				// If the XML cannot be parsed, a failed response is returned carrying the default
				// error text.
				if (!response.Success || response.Model is null)
				{
					// For an unparsed answer, the message joins the note number and series with
					// the default text set above.
					mensagem = $"Não foi possível reenviar a nota {conteudo.nNF_B08} - Série {conteudo.serie_B07}: " + retornoReenvioNota.Mensagem;
					Logger?.WriteInfo(mensagem);
					ret = new SingleResponse<RetornoReenvioNFCe>(false, mensagem);
					return ret;
				}

				retornoReenvioNota.NumeroLote = response.Model.CodigoAleatorioProtocolo;
				retornoReenvioNota.Chave = response.Model.ChaveAcesso;
				retornoReenvioNota.NumeroProtocolo = response.Model.NumeroProtocolo;
				retornoReenvioNota.CodigoStatus = response.Model.CodigoStatus;
				retornoReenvioNota.Mensagem = response.Model.MensagemStatus;

				// Only status 100 or 150 counts as success. Any other code fails with its code and
				// message: status 999 with message X gives "...: 999 - X".
				if (retornoReenvioNota.CodigoStatus == 100 || retornoReenvioNota.CodigoStatus == 150)
				{
					retornoReenvioNota.TipoErro = "";
					retornoReenvioNota.Sucesso = true;

					// Printing is considered only when VerificarAutorizacao classifies the status
					// and message as authorized for this document model.
					if (CupomFiscalHelper.VerificarAutorizacao(response.Model.CodigoStatus, response.Model.MensagemStatus, modeloDocumentoFiscal) == SituacoesNFCe.Autorizado)
					{
						// The station configuration is read through a new service factory that
						// uses the same connection string as Db.
						var resultadoConfigNFCe = new ServiceFactory(Logger, Db.Database.Connection.ConnectionString)
													.CriarNFConfigService()
													.SelecionarConfigEstacao(codigoEstacao);

						// The setting is read as a short and then as a boolean. The second test
						// also lets a null setting through.
						if (resultadoConfigNFCe.Model.ImpressaoAutomaticaNFCe.ToInt16().ToBoolean() || resultadoConfigNFCe.Model.ImpressaoAutomaticaNFCe == null)
						{
							Imprimir(paramSrvCompoTS, 0, response.Model.ChaveAcesso, false);
						}
					}

					ret = new SingleResponse<RetornoReenvioNFCe>(retornoReenvioNota);
					// On success the logged MensagemOriginal is the raw XML returned by the
					// component.
					if(Logger != null)
						Logger.WriteInfo($"Reenvio da nota {conteudo.nNF_B08} -Série {conteudo.serie_B07}: " + ret.Model.MensagemOriginal);
				}
				else
				{
					mensagem = $"Não foi possível reenviar a nota {conteudo.nNF_B08} - Série {conteudo.serie_B07}: " +
									$"{retornoReenvioNota.CodigoStatus} - {retornoReenvioNota.Mensagem}";

					ret = new SingleResponse<RetornoReenvioNFCe>(false, mensagem);
					Logger?.WriteInfo(mensagem);
				}
			}
			catch (ResponseException rex)
			{
				Logger?.WriteError(rex, "Response");
				mensagem = rex.Message;
				ret = new SingleResponse<RetornoReenvioNFCe>(false, mensagem);
			}
			catch (Exception ex)
			{
				Logger?.WriteError(ex, "General");
				// Example: an exception on note 123, series 1, gives "Não foi possível reenviar a
				// nota 123 - Série 1: " followed by the innermost exception message.
				mensagem = $"Não foi possível reenviar a nota {conteudo.nNF_B08} - Série {conteudo.serie_B07}: " + ex.GetInnerMostExceptionMessage();
				ret = new SingleResponse<RetornoReenvioNFCe>(false, mensagem);
			}

			return ret;
		}
	}
}
