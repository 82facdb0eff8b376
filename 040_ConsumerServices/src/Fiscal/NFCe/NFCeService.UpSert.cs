/*
 * Writes NFC-e rows and their events through the Entity Framework context Db, using note data
 * returned by an emitter or a query. TratarNota finds the stored row by number and series and
 * compares it with the incoming data. It then routes to one of four paths: insertion through
 * RegistrarInsercao and SalvarNota, cancellation, a status-only update, or a full field update
 * through AtualizarNota. The result is recorded in the imported, updated or ignored lists of
 * ResultadoProcessamentoNota. Each update path saves its EVENTONFCE row in the same SaveChanges
 * call as the note change. SalvarNota and RegistrarAtualizacao ask the order service to refresh
 * the order's emission state, while AtualizarNota sets the order's NOTAEMITIDA flag directly.
 */
using Consumer.Common;
using Consumer.CommonObjects.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Linq;
using System.Text;
using Consumer.Services.Geral;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using MelvoLix;
using MelvoLix.Commom;
using System.Data.SqlClient;
using System.Data.Entity;

namespace Consumer.Services.Fiscal.NFCe
{
	public partial class NFCeService
	{
		#nullable enable
        /// <summary>
        /// Atualiza uma nota fiscal a partir dos dados retornados e marca o pedido como com nota emitida.
        /// </summary>
        private IExecutionResponse AtualizarNota(long codigoNFCe, int? codigoUsuario, string motivo, DadosNFViewModel dadosNF)
        {
			IExecutionResponse response;
            // Gets one 'from X to Y' entry for each field that actually differs and becomes the
            // general-log text, so unchanged fields are not recorded.
            StringBuilder strMsg = new StringBuilder();
			SituacoesNFCe situacao;

			SingleResponse<NFCE> nfcRes = SelecionarNFCe(codigoNFCe);
			if (!nfcRes.Success)
			{
				response = nfcRes.ToExecutionResponse();
				return response;
			}

			// A textual Situacao takes precedence; text that VerificarSituacao does not recognize
			// yields the enum default through GetValueOrDefault. Without text, the situation is
			// derived from the numeric CodStat for the current document model.
			if (!string.IsNullOrEmpty(dadosNF.Situacao))
			{
				situacao = CupomFiscalHelper.VerificarSituacao(dadosNF.Situacao).GetValueOrDefault();
			}
			else
			{
				situacao = CupomFiscalHelper.VerificarAutorizacao(dadosNF.CodStat.ToInt16(), "", modeloDocumentoFiscal);
			}

			try
            {
                NFCE nfce = nfcRes.Model!;
                strMsg.Append($"NFCe {nfce.CODIGO} nro {nfce.NUMERO} série {nfce.SERIE} ");

                if (nfce.CHAVEACESSO != dadosNF.Chave)
                {
                    strMsg.Append($"ChaveAcesso: de {nfce.CHAVEACESSO} para {dadosNF.Chave};");
                    nfce.CHAVEACESSO = dadosNF.Chave;
                }
				// The protocol number is only overwritten when notes are emitted through the
				// component; otherwise the stored protocol is kept even if the incoming one
				// differs.
				if (emiteNFViaComponente && (nfce.NUMEROPROTOCOLO != dadosNF.NumeroProtocolo))
				{
					strMsg.Append($"NumeroProtocolo: de {nfce.NUMEROPROTOCOLO} para {dadosNF.NumeroProtocolo};");
					nfce.NUMEROPROTOCOLO = dadosNF.NumeroProtocolo;
				}
				if (nfce.DATAHORAEMISSAO != dadosNF.DataEmissao)
                {
                    strMsg.Append($"Emissão: de {nfce.DATAHORAEMISSAO.GetValueOrDefault().ToStringUniversal()} para {dadosNF.DataEmissao.GetValueOrDefault().ToStringUniversal()};");
                    nfce.DATAHORAEMISSAO = dadosNF.DataEmissao;
                }
                if (nfce.SITUACAONFCE != (short)situacao)
                {
                    strMsg.Append($"Situação: de {nfce.SITUACAONFCE} para {(short)situacao};");
                    nfce.SITUACAONFCE = (short)situacao;
                }
				// Null on either side counts as zero, so a stored null against an incoming 0 is
				// not treated as a change.
				if (nfce.VALOR.GetValueOrDefault() != dadosNF.ValorTotal.GetValueOrDefault())
				{
					strMsg.Append($"Valor: de {nfce.VALOR} para {dadosNF.ValorTotal};");
					nfce.VALOR = dadosNF.ValorTotal;
				}

				// Attaching and then setting Modified marks every column for update, not just the
				// fields changed above.
				Db.NFCE.Attach(nfce);
                Db.Entry<NFCE>(nfce).State = EntityState.Modified;

                // The order is flagged as having an emitted note only when the flag is null or 0.
                if (nfce.PEDIDOS.NOTAEMITIDA == null || nfce.PEDIDOS.NOTAEMITIDA == 0)
                {
                    PEDIDOS pedido = nfce.PEDIDOS;
                    pedido.NOTAEMITIDA = 1;

                    Db.Entry<PEDIDOS>(pedido).State = EntityState.Modified;
                }

                EVENTONFCE evento = new EVENTONFCE
                {
                    DATAHORALOCAL = srvDb.ObterDataHoraServidor(),
                    NFCE = nfce.CODIGO,
                    CODIGOSTATUS = dadosNF.CodStat.GetValueOrDefault(),
                    MOTIVO = motivo,
                };
                this.Db.EVENTONFCE.Add(evento);

                // The note, the order flag and the event are saved in one SaveChanges call. The
                // general log is written only after that call, so a log failure is returned even
                // though the note changes are already stored.
                Db.SaveChanges();

                response = srvLogGeral.Salvar("NFCe", 0, strMsg.ToString(), codigoUsuario);
                if (!response.Success)
                {
                    return response;
                }

                response = new ExecutionResponse
                {
                    Message = $"Nota fiscal {dadosNF.NumNF} - {dadosNF.Serie} atualizada com sucesso!"
                };
            }
            catch (Exception exp)
            {
                response = new ExecutionResponse(false, $"Erro ao atualizar nota: {exp.GetInnerMostExceptionMessage()}");
            }

            this.Logger?.WriteResponse(response);
            return response;
        }

		/// <summary>
		/// Inserts a new NFCE when modelo.Codigo is null; otherwise it loads the existing row by
		/// code and overwrites its emission fields. Order, NF info, random code, series, number,
		/// emission type and station are set only on insert.
		/// </summary>
		public SingleResponse<long> SalvarNota(NFCeModeloExtendido modelo)
		{			
			SingleResponse<long> response = null;
			// SituacaoNFCe must be set: the cast is outside the try block, so a null value throws
			// to the caller instead of producing a failed response.
			SituacoesNFCe situacao = (SituacoesNFCe)modelo.SituacaoNFCe!;

			bool isInsert = true;
			NFCE nfce = null;
			try
			{
				if (!modelo.Codigo.HasValue)
				{
					nfce = new NFCE()
					{
						PEDIDO = modelo.CodigoPedido,
						CODNFINFO = modelo.CodigoNFInfo,
						CODIGONUMERICOALEATORIO = modelo.CodigoNumericoAleatorio,
						SERIE = modelo.Serie,
						NUMERO = modelo.Numero,
						TIPOEMISSAO = modelo.TipoEmissao,
						CODIGOESTACAO = codigoEstacao
					};
				}
				else
				{
					isInsert = false;
					nfce = this.Db.NFCE.Where(r => (r.CODIGO == modelo.Codigo!.Value)).FirstOrDefault();
				}
					
				nfce.CHAVEACESSO = modelo.ChaveAcesso;
				nfce.DATAHORAEMISSAO = modelo.DataHoraEmissao;
				nfce.SITUACAONFCE = modelo.SituacaoNFCe;
				nfce.SUBTOTAL = modelo.Subtotal;
				// RetornarNuloSe(0) stores a zero surcharge or discount as null.
				nfce.ACRESCIMO = modelo.Acrescimo.RetornarNuloSe(0);
				nfce.DESCONTO = modelo.Desconto.RetornarNuloSe(0);
				nfce.VALOR = modelo.Valor;
				nfce.NUMEROPROTOCOLO = modelo.NumeroProtocolo;
				
				// The same entity is marked Added or Modified depending on the branch above, so
				// one SaveChanges covers both insert and update. nfce.CODIGO, read after the save,
				// becomes the response model.
				this.Db.Entry<NFCE>(nfce).State = isInsert ? EntityState.Added : EntityState.Modified;
				Db.SaveChanges();

				response = new SingleResponse<long>(true, $"Nota fiscal {nfce.NUMERO} inserida com situação {situacao.ToString()} para o pedido {nfce.PEDIDO}.")
				{
					Model = nfce.CODIGO
				};

				// A failure to refresh the order's emission state is only logged; the note is
				// still reported as saved.
				IExecutionResponse respSituacaoNF = srvPedido.AtualizarSituacaoEmissaoNotaPedido(modelo.CodigoPedido);
				if (!respSituacaoNF.Success)
				{
					Logger?.WriteResponse(respSituacaoNF);
				}
			}
			catch (Exception exp)
			{
				Logger?.WriteError(exp, "General");
				response = new SingleResponse<long>(false, $"Erro ao inserir nota: {exp.Message}");
			}

			try
			{				
				// Reads the order again without tracking, only to log its version and emitted-note
				// flag. Any error here is logged and leaves the response unchanged.
				PEDIDOS pedido = Db.PEDIDOS.Where(r => r.CODIGO == modelo.CodigoPedido).AsNoTracking().FirstOrDefault();
				string mensg = $"Pedido {pedido.CODIGO}, versão reg {pedido.VERSAOREG} e nota emitida: {pedido.NOTAEMITIDA}";
				Logger?.WriteInfo(mensg);
			}
			catch (Exception exp)
			{
				Logger?.WriteError(exp, "Não foi possível obter os dados do pedido.");
			}

			return response;
		}

		/// <summary>
		/// Maps emitter data into a model with no Codigo, so SalvarNota always inserts.
		/// CodigoPedido, CodNFInfo, Serie, NumNF and Chave are required; a missing DataEmissao
		/// falls back to the server time read at the start, and a null ValorTotal becomes 0.
		/// </summary>
		private SingleResponse<long> RegistrarInsercao(SolicitacaoEnvioViewModel solic, SituacoesNFCe situacao, DadosNFViewModel dadosNF, string motivoComplementar)
		{
			DateTime now = srvDb.ObterDataHoraServidor();

			NFCeModeloExtendido modelo = new NFCeModeloExtendido
			{
				CodigoPedido = solic.CodigoPedido!.Value,
				CodigoNFInfo = solic.CodNFInfo!,
				DataHoraEmissao = dadosNF.DataEmissao.GetValueOrDefault(now),
				CodigoNumericoAleatorio = dadosNF.CodNF.ToInt32(),
				Serie = dadosNF.Serie!.Value,
				Numero = dadosNF.NumNF!.Value,
				ChaveAcesso = dadosNF.Chave!,
				SituacaoNFCe = (short)situacao,
				Valor = dadosNF.ValorTotal.GetValueOrDefault(),
				NumeroProtocolo = dadosNF.NumeroProtocolo,
				ProtocoloCancelamento = dadosNF.NumProtCancelamento,
				JustificativaCancelamento = dadosNF.JustCancelamento
			};

			return SalvarNota(modelo);
		}

		/// <summary>
		/// Stores the justification, limited with LadoEsquerdo(255), and the protocol. The
		/// situation is changed only when EfetivaCancelamento is true, so a call with it false
		/// records the cancellation data without moving the status.
		/// </summary>
		public IExecutionResponse RegistrarCancelamento(long codigoNFCe, EmissorCancelamentoParam param)
		{
			IExecutionResponse response;

			SingleResponse<NFCE> nfcRes = this.SelecionarNFCe(codigoNFCe);
			if (!nfcRes.Success)
			{
				response = nfcRes.ToExecutionResponse();
				return response;
			}

			try
			{
				NFCE nfce = nfcRes.Model!;
				nfce.JUSTIFICATIVACANCELAMENTO = param.Justificativa.LadoEsquerdo(255);
				nfce.PROTOCOLOCANCELAMENTO = param.Protocolo;
				if (param.EfetivaCancelamento)
				{
					nfce.SITUACAONFCE = 2;
				}

				Db.Entry<NFCE>(nfce).State = EntityState.Modified;

				EVENTONFCE evento = new EVENTONFCE
				{
					NFCE = nfce.CODIGO,
					CODIGOSTATUS = param.CodigoStatus,
					MOTIVO = param.MensagemStatus ?? "N/E"
				};
				// The event uses MensagemStatus, or 'N/E' when it is null, and is saved in the
				// same SaveChanges call as the note.
				Db.Entry<EVENTONFCE>(evento).State = EntityState.Added;

				Db.SaveChanges();

				string message = $"NFC-e ({nfce.CODIGO}) {nfce.NUMERO} - {nfce.SERIE} cancelada em {srvDb.ObterDataHoraServidor()}";
				// The cancellation is logged against the order code rather than the note code.
				response = srvLogGeral.Salvar("Pedido", nfce.PEDIDO, message, null);
				if (!response.Success)
				{
					return response;
				}

				response = new ExecutionResponse
				{
					Message = $"Cancelamento da nota fiscal {nfce.NUMERO} realizado."
				};
			}
			catch (Exception exp)
			{
				response = new ExecutionResponse(false, "Erro no registro de cancelamento: " + exp.GetInnerMostExceptionMessage());
			}

			this.Logger?.WriteResponse(response);
			return response;
		}
		
		/// <summary>
		/// Changes only the situation and records an event with status code 0 and a fixed reason.
		/// It then asks the order service to refresh the order's emission state; if that refresh
		/// fails, it is logged and the update still reports success.
		/// </summary>
		public ExecutionResponse RegistrarAtualizacao(long codigoNFCe, SituacoesNFCe situacao)
		{
			ExecutionResponse response;

			SingleResponse<NFCE> nfcRes = this.SelecionarNFCe(codigoNFCe);
			if (!nfcRes.Success)
			{
				response = nfcRes.ToExecutionResponse();
				return response;
			}

			try
			{
				NFCE nfce = nfcRes.Model!;
				nfce.SITUACAONFCE = (short)situacao;

				this.Db.NFCE.Attach(nfce);
				this.Db.Entry<NFCE>(nfce).State = EntityState.Modified;

				EVENTONFCE evento = new EVENTONFCE
				{
					NFCE = nfce.CODIGO,
					CODIGOSTATUS = 0,
					MOTIVO = "Atualização de Status"
				};
				this.Db.Entry<EVENTONFCE>(evento).State = EntityState.Added;

				Db.SaveChanges();

				response = new ExecutionResponse
				{
					Message = $"Situação da nota fiscal {nfce.NUMERO} atualizada para {situacao.ToString()}."
				};

				IExecutionResponse respSituacaoNF = srvPedido.AtualizarSituacaoEmissaoNotaPedido(nfce.PEDIDO);
				if (!respSituacaoNF.Success)
				{
					Logger?.WriteResponse(respSituacaoNF);
				}
			}
			catch (Exception exp)
			{
				response = new ExecutionResponse(false, "Erro na atualização do status: " + exp.GetInnerMostExceptionMessage());
			}
			this.Logger?.WriteResponse(response);
			return response;
		}

		/// <summary>
		/// Returns a failed response for a note without a key. Otherwise the path depends on the
		/// stored row: no match means insert; a different situation means cancel or status update;
		/// the same situation with a different key, value or emission date means full update;
		/// anything else is counted as ignored.
		/// </summary>
		public IExecutionResponse TratarNota(SolicitacaoEnvioViewModel solic, ResultadoProcessamentoNota resultProcessamento, DadosNFViewModel dadosNF, SituacoesNFCe situacao, string origem)
		{
			IExecutionResponse response = null;

			if (string.IsNullOrEmpty(dadosNF.Chave))
            {
                response = new ExecutionResponse(false, $"Chave nula (retorno original: '{dadosNF.Linha}').");
                return response;
            }

            // Matching uses only number and series, and the first row with that pair is the one
            // compared.
            NFCE nfce = this.Db.NFCE.FirstOrDefault(r => (r.NUMERO == dadosNF.NumNF) && (r.SERIE == dadosNF.Serie));
			if (nfce == null)
			{
				response = this.RegistrarInsercao(solic, situacao, dadosNF, origem).ToExecutionResponse();
				if (response.Success)
				{
					// Only successful inserts are counted as imported, keyed by CodNF, series and
					// number, with nulls counted as 0.
					resultProcessamento.NotasImportadas.Adicionar(dadosNF.CodNF.GetValueOrDefault(), dadosNF.Serie.GetValueOrDefault(), dadosNF.NumNF.GetValueOrDefault());
				}
			}
			else if (nfce.SITUACAONFCE.Value != (int)situacao)
			{
				// Cancellation parameters set EfetivaCancelamento, so RegistrarCancelamento also
				// moves the stored situation; the status code is the CANCELADA enum value.
				if (situacao == SituacoesNFCe.CANCELADA)
				{
					EmissorCancelamentoParam param = new EmissorCancelamentoParam
					{
						Justificativa = dadosNF.JustCancelamento,
						Protocolo = dadosNF.NumProtCancelamento.ToInt64(),
						CodigoStatus = (int)SituacoesNFCe.CANCELADA,
						MensagemStatus = dadosNF.JustCancelamento,
						EfetivaCancelamento = true
					};
					response = this.RegistrarCancelamento(nfce.CODIGO, param);
				}
				else
				{
					response = this.RegistrarAtualizacao(nfce.CODIGO, situacao);
				}
				// Counted as updated whatever the response outcome, using the stored row's values
				// rather than the incoming ones.
				resultProcessamento.NotasAtualizadas.Adicionar(nfce.CODIGONUMERICOALEATORIO, nfce.SERIE, nfce.NUMERO);
			}
			else if ((nfce.CHAVEACESSO != dadosNF.Chave) || ((nfce.VALOR.GetValueOrDefault() != dadosNF.ValorTotal.GetValueOrDefault()) || (nfce.DATAHORAEMISSAO.GetValueOrDefault() != dadosNF.DataEmissao.GetValueOrDefault())))
			{
				// The situation already matches here, but key, value or emission date differ, with
				// null value and date compared as their defaults. AtualizarNota recomputes the
				// situation itself from dadosNF.
				response = AtualizarNota(nfce.CODIGO, null, "Atualização", dadosNF);
				resultProcessamento.NotasAtualizadas.Adicionar(nfce.CODIGONUMERICOALEATORIO, nfce.SERIE, nfce.NUMERO);
			}
			else
			{
				// An unchanged note returns Success false, so a false response from this method
				// does not by itself mean an error; the note is listed in NotasIgnoradas.
				resultProcessamento.NotasIgnoradas.Adicionar(nfce.CODIGONUMERICOALEATORIO, nfce.SERIE, nfce.NUMERO);
				response = new ExecutionResponse(false, $"Nota fiscal {dadosNF.NumNF}-{dadosNF.Serie} não possui modificação de status.");
			}
			Logger?.WriteResponse(response);
			return response;

		}
	}
}
