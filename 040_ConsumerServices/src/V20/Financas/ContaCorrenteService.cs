/*
 * Keeps each client's running current-account ledger and looks up payments. Orders sold on credit
 * are added as credits, and reopened orders get an equal negative debit. Every ledger write goes
 * through AdicionarInternal, which starts the new entry from the client's last final balance and
 * then copies the result onto the client's contact row. Each public method catches exceptions,
 * logs them through the optional Logger and returns them inside a response object instead of
 * rethrowing.
 */
using Consumer.CommonObjects;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services.Financas.ContaCorrenteModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Consumer.CommonObjects.Responses;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common;
using System;
using Consumer.CommonObjects.Logging;
using System.Linq;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using System.Collections.Generic;
using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.Services.V20.Financas
{
	public class ContaCorrenteService : ServiceUnit, IContaCorrenteService
	{
		#region Interno
		/// <summary>
		/// Copies the given balance onto the client's contact row; the Find result is used without
		/// a null check, so codCliente must refer to an existing contact.
		/// </summary>
		void AtualizarSalcoContaCorrenteInternal(int codCliente, decimal saldo)
		{
			var cliente = Options.Unit.Contato.Find(codCliente);
			cliente.SALDOATUALCONTACORRENTE = saldo;
			Options.Unit.Contato.Modify(cliente);
		}

		/// <summary>
		/// Appends one ledger entry and returns the repository's Add result; both callers treat 0
		/// as a failed save.
		/// </summary>
		int AdicionarInternal(NovoContaCorrenteModel model)
		{
			// Validation runs first, so an invalid model stops here before anything is read or
			// written.
			model.GetValidationResponse().ThrowWhenFalse();

			// The new entry continues from the client's most recent entry; with no prior entry, or
			// one whose SALDOFINAL is null, the starting balance falls back to 0.
			var ultimoLancamento = Options.Unit.ContaCorrente.SelecionarUltimoCliente(model.CodigoCliente);

			decimal? saldoInicial = default;
			if (ultimoLancamento != null)
				saldoInicial = ultimoLancamento.SALDOFINAL;

			if (!saldoInicial.HasValue)
				saldoInicial = default(decimal);

			var novoCtCrt = new CONTACORRENTE
			{
				CODIGOCLIENTE = model.CodigoCliente,
				CODIGOPEDIDO = model.CodigoPedido,
				SALDOINICIAL = saldoInicial,
				CREDITO = model.Credito,
				DEBITO = model.Debito,
				CODIGOPAGAMENTO = model.CodigoPagamento,
				DATAHORA = Options.Unit.Db.ObterDataHoraServidor(),
				IMPORTADO = OpcoesSN.Nao,
				CODIGOUSUARIO = model.CodigoUsuario,
				OBSERVACAO = model.Observacao,
				CODIGOCONTAESTORNADA = model.CodigoContaEstornada
			};

			// Credit and debit are both added, so debits must already be negative, and a null side
			// counts as 0. Example: start 100 plus credit 30 gives 130, then start 130 plus debit
			// -30 gives 100.
			novoCtCrt.SALDOFINAL = saldoInicial + novoCtCrt.DEBITO.GetValueOrDefault() + novoCtCrt.CREDITO.GetValueOrDefault();

			int result = Options.Unit.ContaCorrente.Add(novoCtCrt);

			// Runs after Add, so the contact's balance matches the entry just written.
			AtualizarSalcoContaCorrenteInternal(model.CodigoCliente, novoCtCrt.SALDOFINAL.Value);

			return result;
		}
		#endregion

		#region Contas a receber/pagar

		public IExecutionResponse LancarPedido(int codPedido, LancamentoParam param)
		{
			IExecutionResponse response;
			try
			{
				#region NovoContaCorrenteModel
				// Records the unpaid part of the order (ValorFaltante) as a credit to the client,
				// with no debit and no payment attached.
				NovoContaCorrenteModel model = new NovoContaCorrenteModel
				{
					CodigoCliente = param.CodigoCliente,
					CodigoPedido = codPedido,
					Credito = param.ValorFaltante,
					Debito = null,
					CodigoPagamento = null,
					CodigoUsuario = param.CodigoUsuario
				};
				// The amount is formatted with two decimals, e.g. 45.5 becomes 45.50, using the
				// current culture's separators.
				model.Observacao = $"Fiado - pedido nº {codPedido} no valor de R$ {param.ValorFaltante.ToString("n2")}";
				#endregion

				// A zero from AdicionarInternal becomes a failed response carrying the standard
				// save-error message.
				if (AdicionarInternal(model) == 0)
				{
					response = new ExecutionResponse(false, PadraoRes.ErroAoSalvar);
				}
				else
				{
					response = new ExecutionResponse();
				}
			}
			catch (ResponseException ex)
			{
				Logger?.WriteResponse(ex.Response);
				response = ex.Response.ToExecutionResponse();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				response = new ExecutionResponse(ex);
			}
			return response;
		}

		/// <summary>
		/// Reverses the newest credit recorded for the order, and does so at most once.
		/// </summary>
		public IExecutionResponse EstornarPedido(int codPedido, OrigemBaseParam param)
		{
			IExecutionResponse response;
			try
			{
				#region Validar se já foi estornado
				// Candidates are this order's credit entries that are not themselves reversals;
				// ordering by CODIGO makes LastOrDefault pick the newest one.
				var opt = new EFSelectParam<CALVONO.Consumer.Data.Entities.CONTACORRENTE>
				{
					Filter = r =>
						r.CODIGOPEDIDO == codPedido &&
						r.CREDITO != null &&
						r.CODIGOCONTAESTORNADA == null
				};

				opt.Order = r => r.OrderBy(s => s.CODIGO);

				var lancamentos = Options.Unit.ContaCorrente.Select(opt);
				#endregion

				bool ignorarEstorno = false;
				var ultimoLancamento = lancamentos.LastOrDefault();
				if (ultimoLancamento != null)
				{
					// If any entry already points at that credit through CODIGOCONTAESTORNADA, it
					// was reversed before and no new entry is written.
					opt = new EFSelectParam<CALVONO.Consumer.Data.Entities.CONTACORRENTE>();
					opt.Filter = r => r.CODIGOCONTAESTORNADA == ultimoLancamento.CODIGO;

					if (Options.Unit.ContaCorrente.FindFirst(opt) != null)
						ignorarEstorno = true;
				}

                if (!ignorarEstorno && ultimoLancamento != null)
                {
					// The reversal is a debit of the same amount with the sign flipped, linked
					// back to the reversed entry; e.g. a credit of 50 yields a debit of -50,
					// taking a balance of 120 down to 70.
					decimal valorTotal = ultimoLancamento.CREDITO.Value;
					#region Lançamento do pedido no conta-corrente
					var novoContaCorrente = new NovoContaCorrenteModel()
					{
						CodigoCliente = ultimoLancamento.CODIGOCLIENTE,
						CodigoPedido = codPedido,
						Credito = null,
						Debito = valorTotal * -1,
						CodigoPagamento = null,
						CodigoUsuario = param.CodigoUsuario,
						CodigoContaEstornada = ultimoLancamento.CODIGO,
					};

					novoContaCorrente.Observacao = $"Estorno automático - reabertura do pedido nº {codPedido} no valor de R$ {valorTotal.ToString("n2")}";

					if (AdicionarInternal(novoContaCorrente) == 0)
					{
						response = new ExecutionResponse(false, PadraoRes.ErroAoSalvar);
					}
					else
					{
						response = new ExecutionResponse();
					}
					#endregion
				}
                else
                {
					// Having nothing to reverse, because no credit was found or it was already
					// reversed, still counts as success.
					response = new ExecutionResponse();
				}

			}
			catch (ResponseException ex)
			{
				Logger?.WriteResponse(ex.Response);
				response = ex.Response.ToExecutionResponse();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				response = new ExecutionResponse(ex);
			}
			return response;
		}
		#endregion

		#region Pesquisa

		public SingleResponse<PagamentoDto> Selecionar(int codPagamento)
		{
			SingleResponse<PagamentoDto> response;
			try
			{
				var opcoes = new EFSelectOptions<PAGAMENTOS>(false);
				// A missing payment is raised as a rule-validation error whose NaoLocalizado
				// message includes the requested code.
				var pagamento = Options.Unit.Pagamento.Find(codPagamento, opcoes);
				if (pagamento == null)
					throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPagamento));

				response = new SingleResponse<PagamentoDto>(pagamento.Map());
			}
			catch (ResponseException ex)
			{
				Logger?.WriteException(ex);
				response = ex.Response.ToSingleResponse<PagamentoDto>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				response = new SingleResponse<PagamentoDto>(ex);
			}
			return response;
		}

		public ListResponse<PagamentoDto> PesquisarPagamentos(int codPedido, bool apenasAtivos)
		{
			try
			{
				// Every payment returned for the order, optionally only the active ones, is mapped
				// to a PagamentoDto in the repository's order.
				var pagamentos = Options.Unit.Pagamento.ListarPedido(codPedido, apenasAtivos);
				var lista = new List<PagamentoDto>();
				Helper.ForEach(pagamentos, r =>
				{
					var item = r.Map();
					lista.Add(item);
				});

				return new ListResponse<PagamentoDto>(lista);
			}
			catch (ResponseException ex)
			{
				Logger?.WriteException(ex);
				return ex.Response.ToListResponse<PagamentoDto>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new ListResponse<PagamentoDto>(ex);
			}
		}

		/// <summary>
		/// Returns the order's net ledger value, which is credits minus the absolute total of
		/// debits.
		/// </summary>
		public SingleResponse<decimal> SomarLancamentoPedido(int codPedido)
		{
			SingleResponse<decimal> response;
			try
			{
				var lancamentos = Options.Unit.ContaCorrente.ListarPorPedido(codPedido);
				decimal creditos = lancamentos.Sum(r => r.CREDITO.GetValueOrDefault());
				decimal debitos = lancamentos.Sum(r => r.DEBITO.GetValueOrDefault());
				// Debits are stored negative, so their sum is normally already at or below 0, and
				// a positive total is flipped so it is still subtracted. Example: credits 50 and
				// debits -50 give 0, while credits 80 and debits 30 give 50.
				if (debitos > 0)
					debitos *= -1;

				response = new SingleResponse<decimal>(creditos + debitos);
			}
			catch (ResponseException ex)
			{
				Logger?.WriteException(ex);
				response = ex.Response.ToSingleResponse<decimal>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				response = new SingleResponse<decimal>(ex);
			}
			return response;
		}
		#endregion
	}
}
