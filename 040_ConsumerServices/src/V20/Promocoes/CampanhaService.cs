/*
 * Keeps loyalty campaign balances for contacts. It checks that a contact's current balance matches
 * the final balance of its latest statement entry, records a redemption as a debit entry and
 * lowers the balance, lists active campaign codes, tells whether an order is tied to cashback
 * campaign entries, and summarizes a contact's campaigns by type. ValidarSaldoFinalInternal is the
 * shared balance check: the public check calls it, redemption may call it first, and the summaries
 * use it as a filter. Every public method turns exceptions into response objects, logs them
 * through the optional Logger, and reads and writes data only through the Options.Unit
 * repositories.
 */
using System;

using CALVONO.Consumer.Data.Entities;

using CALVONO.Common.Data.EF.Patterns.V2.Repositories;

using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Promocoes;
using Consumer.ServiceAbstractions.Services.Promocoes.CampanhaModels;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions.Logging;

using Consumer.Resources.Services;
using Consumer.Resources.App.Forms;

using System.Linq;
using System.Collections.Generic;

namespace Consumer.Services.V20.Promocoes
{
    /// <summary>
    /// Campanha
    /// </summary>
    public class CampanhaService : ServiceUnit, ICampanhaService
    {
        /// <summary>
        /// Shared balance check that throws instead of returning an error response, so each caller
        /// decides how a failure is reported. It returns the contact's current balance and sets
        /// Possui to false, with a message, only when that balance disagrees with the latest
        /// statement entry.
        /// </summary>
        private SaldoCampanhaResposta ValidarSaldoFinalInternal(
            int codCampanhaContato)
        {
            var campanhaContato = Options.Unit.CampanhaContato.Find(codCampanhaContato);

            #region [ Validações de informações no banco ]
            // An unknown contact code is an error, not an inconsistent balance, so it throws
            // instead of returning a result.
            if (campanhaContato == null)
            {
                throw new RuleValidationException(string
                    .Format(PadraoRes.NaoLocalizado, codCampanhaContato));
            }
            #endregion

            var result = new SaldoCampanhaResposta
            {
                SaldoFinal = campanhaContato.SALDOATUAL
            };

            // Only the most recent statement entry matters, because each entry stores the balance
            // that resulted after it was applied.
            var ultimoExtrato = Options.Unit.CampanhaExtrato
                .SelecionarUltimoExtrato(codCampanhaContato);

            // A contact with no statement entries passes this check. Example: SALDOATUAL 380 with
            // a last entry whose SALDOAFINAL is 400 gives Possui false and the
            // inconsistent-balance message.
            if (ultimoExtrato != null && ultimoExtrato.SALDOAFINAL != campanhaContato.SALDOATUAL)
            {
                result.Possui = false;
                result.Mensagem = PedidoServiceRes.SaldoInconsistenteParaResgateDoPremio;
            }

            return result;
        }

        /// <summary>
        /// Verifica se o saldo do extrato final de uma campanha é igual ao saldo atual dos contatos.
        /// </summary>
        /// <param name="codCampanhaContato">Código da campanha do contato a ser verificado.</param>
        /// <returns>True caso o saldo do último extrato seja igual ao do contato.</returns>
        public SingleResponse<SaldoCampanhaResposta> ValidarSaldoCampanha(
            int codCampanhaContato)
        {
            // Exceptions that already carry a response are logged and converted to the typed
            // response. Any other exception is wrapped, so callers always get a response object.
            try
            {
                return new SingleResponse<SaldoCampanhaResposta>(ValidarSaldoFinalInternal(codCampanhaContato));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                return ex.Response.ToSingleResponse<SaldoCampanhaResposta>();
            }
            #pragma warning disable CA1031 // Do not catch general exception types
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<SaldoCampanhaResposta>(ex);
            }
            #pragma warning restore CA1031 // Do not catch general exception types
        }

        /// <summary>
        /// Lança o resgate de um item.
        /// </summary>
        /// <param name="codCampanhaContato">Código the campanhacontato.</param>
        /// <param name="resgateParam">Informações do resgate a ser lançado.</param>
        /// <returns>Indica se a execução foi sucedida.</returns>
        public IExecutionResponse LancarResgateItem(int codCampanhaContato, LancarResgateItemParam resgateParam)
        {
            IExecutionResponse result;

            try
            {
                #region ## Verificação para bloqueio de troca enquanto divergir o saldo.

                // The balance check is optional per call. When it runs and fails, its message is
                // thrown as a rule violation and nothing is written.
                if (resgateParam.ValidarSaldo)
                {
                    var resposta = ValidarSaldoFinalInternal(codCampanhaContato);

                    if (!resposta.Possui)
                    {
                        throw new RuleValidationException(resposta.Mensagem);
                    }
                }

                #endregion

                #region [ Execução de informações no banco ]

                // The contact is loaded again here, and its not-found check repeated, because the
                // validation above may have been skipped.
                var campanhaContato = Options.Unit.CampanhaContato
                        .Find(codCampanhaContato);

                if (campanhaContato == null)
                {
                    throw new RuleValidationException(string
                        .Format(PadraoRes.NaoLocalizado, codCampanhaContato));
                }

                var pedidoItem = Options.Unit.PedidoItem.Find(resgateParam.CodigoItemPedido);

                if (pedidoItem == null)
                {
                    throw new RuleValidationException(string
                        .Format(PadraoRes.NaoLocalizado, resgateParam.CodigoItemPedido));
                }

                #region ## Registrar o crédito

                // Despite the variable name, the entry records a debit. Its amount is the
                // campaign's PONTUACAOTROCA, and SALDOANTERIOR captures the balance before the
                // redemption.
                var creditoExtrato =
                    new CAMPANHAEXTRATO
                    {
                        CODIGOCAMPANHACONTATO = codCampanhaContato,
                        CODIGOITEMPEDIDO = pedidoItem.CODIGO,
                        SALDOANTERIOR = campanhaContato.SALDOATUAL,
                        VALORCREDITO = null,
                        VALORDEBITO = campanhaContato.CAMPANHA.PONTUACAOTROCA,
                    };

                // Example: a balance of 500 and PONTUACAOTROCA of 120 give a final balance of 380.
                // A null debit counts as zero, which leaves the balance unchanged.
                creditoExtrato.SALDOAFINAL = creditoExtrato.SALDOANTERIOR - (creditoExtrato.VALORDEBITO ?? 0);
                creditoExtrato.DATAINSERT = Options.Unit.Db.ObterDataHoraServidor();

                var pontuacao = creditoExtrato.VALORDEBITO ?? 0; // Tmp só para facilitar a resolução da pontuação.

                // A debit above 1 uses the campaign's plural currency name. A debit of 1, 0 or a
                // null debit (treated as 0) uses the singular name.
                var redeemAccountingUnitName = pontuacao > 1
                    ? campanhaContato.CAMPANHA.MOEDAPLURAL
                    : campanhaContato.CAMPANHA.MOEDASINGULAR;

                // The note combines the debited amount, the currency name, the item quantity, the
                // product name with the ConstantesCampanha.Ganhou text removed and trimmed, and
                // the order code.
                creditoExtrato.OBSERVACAO = string.Format(PedidoServiceRes.TrocouPeloResgateDe,
                    creditoExtrato.VALORDEBITO ?? 0,
                    redeemAccountingUnitName,
                    pedidoItem.QUANTIDADE,
                    pedidoItem.NOMEPRODUTO.Replace(ConstantesCampanha.Ganhou, "").Trim(),
                    pedidoItem.CODIGOPEDIDO);

                Options.Unit.CampanhaExtrato.Add(creditoExtrato);

                #endregion

                #region ## Atualizar o saldo

                // Setting the contact balance to the new entry's final balance keeps the invariant
                // that ValidarSaldoFinalInternal checks: current balance equals the latest entry's
                // final balance.
                campanhaContato.SALDOATUAL = creditoExtrato.SALDOAFINAL;
                campanhaContato.DATAUPDATE = creditoExtrato.DATAINSERT;

                Options.Unit.CampanhaContato.Modify(campanhaContato);
                #endregion

                #endregion

                // An empty ExecutionResponse is the success result. Errors leave through the catch
                // blocks below.
                result = new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                result = ex.Response;
            }
            #pragma warning disable CA1031 // Do not catch general exception types
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                result = new ExecutionResponse(ex);
            }
            #pragma warning restore CA1031 // Do not catch general exception types

            return result;
        }

        /// <summary>
        /// Seleciona as campanhas ativas.
        /// </summary>
        /// <returns>Lista de campanhas ativas.</returns>
        public ListResponse<int> SelecionarCampanhaAtiva()
        {
            try
            {
                // The repository result is wrapped as the list of campaign codes. Exceptions
                // follow the same log-and-convert pattern as the other methods.
                return new ListResponse<int>(Options.Unit.Campanha.ListarCodigo(true));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                return ex.Response.ToListResponse<int>();
            }
            #pragma warning disable CA1031 // Do not catch general exception types
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new ListResponse<int>(ex);
            }
            #pragma warning restore CA1031 // Do not catch general exception types
        }

        /// <summary>
        /// Verifica se o pedido gerou ou utilizou cashback de campanha.
        /// </summary>
        /// <returns>True caso o pedido possua cashback de campanha.</returns>
        public SingleResponse<bool> VerificarCashbackCampanha(int codPedido)
        {
            SingleResponse<bool> result;

            try
            {
                #region [ Regras de validação ]

                // First check: statement entries linked directly to this order that belong to a
                // cashback-type campaign.
                var trExists = new
                    EFFilterParam<CAMPANHAEXTRATO>
                    {
                        Filter = r => r.CODIGOPEDIDO == codPedido && r.CAMPANHACONTATO.CAMPANHA.TIPO == TextosFidelidade.TipoCampanhaCashback,
                    };

                bool exists = Options.Unit.CampanhaExtrato.Exists(trExists);

                // A match returns true with a specific message straight away, so the second check
                // runs only when the first finds nothing.
                if (exists)
                {
                    result = new SingleResponse<bool>(true, PedidoEditRes.NaoPodeReabrirCashbackDesconto, exists);
                    return result;
                }

                // Second check: items of this order that have at least one statement entry in a
                // cashback-type campaign. This catches links made through the order's items rather
                // than the order itself.
                var orFilterParam = new
                    EFFilterParam<ITENSPEDIDO>
                    {
                        Filter = r => r.CODIGOPEDIDO == codPedido && r.CAMPANHAEXTRATO.Any(x => x.CAMPANHACONTATO.CAMPANHA.TIPO == TextosFidelidade.TipoCampanhaCashback),
                    };

                exists = Options.Unit.PedidoItem.Exists(orFilterParam);

                if (exists)
                {
                    result = new SingleResponse<bool>(true, PedidoEditRes.NaoPodeReabrirGerouCashback, exists);
                    return result;
                }

                #endregion

                // Neither check matched, so the order has no cashback campaign entries.
                result = new SingleResponse<bool>(false);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                result = ex.Response.ToSingleResponse<bool>();
            }
            #pragma warning disable CA1031 // Do not catch general exception types
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                result = new SingleResponse<bool>(ex);
            }
            #pragma warning restore CA1031 // Do not catch general exception types

            return result;
        }

        /// <summary>
        ///  Seleciona os resumos por tipo
        /// </summary>
        public ListResponse<ResumoExtratoCampanha> SelecionarResumosPorTipo(
            int codContato, TiposCampanhaFidelidade tipo)
        {
            string[] tipos;

            // The Cashback value selects only cashback campaigns. Every other value of the enum
            // selects both points and stamps campaigns.
            if (tipo == TiposCampanhaFidelidade.Cashback)
            {
                tipos = new[] { TextosFidelidade.TipoCampanhaCashback };
            }
            else
            {
                tipos = new[] { TextosFidelidade.TipoCampanhaPontos, TextosFidelidade.TipoCampanhaCarimbos };
            }

            try
            {
                // Selects the contact's campaign links that are not deleted, whose campaign is not
                // deleted and is of one of the chosen types, ordered by campaign name.
                var param = new
                    EFSelectParam<CAMPANHACONTATO>
                {
                    Filter = r => r.CODIGOCONTATO == codContato && r.DATADELETE == null && tipos.Contains(r.CAMPANHA.TIPO)
                        && r.CAMPANHA.DATADELETE == null,

                    Order = r => r.OrderBy(s => s.CAMPANHA.NOME),
                };

                var campanhas = Options.Unit.CampanhaContato.Select(param);

                var regras = new List<ResumoExtratoCampanha>();

                foreach (var campanha in campanhas)
                {
                    // Each link is checked again by code, which costs one more lookup plus a
                    // latest-entry query per campaign.
                    var saldoCampanhaResposta = ValidarSaldoFinalInternal(campanha.CODIGO);

                    // A campaign with an inconsistent balance is logged as an alert and left out
                    // of the list, so one bad balance does not fail the whole summary.
                    if (!saldoCampanhaResposta.Possui)
                    {
                        Logger?.WriteAlert(saldoCampanhaResposta.Mensagem);
                        continue;
                    }

                    // The summary takes its code, name and type from the campaign, but its balance
                    // from the contact's link to that campaign.
                    var resumo =
                        new ResumoExtratoCampanha
                        {
                            Codigo = campanha.CAMPANHA.CODIGO,
                            Nome = campanha.CAMPANHA.NOME,
                            Tipo = campanha.CAMPANHA.TIPO,
                            Saldo = campanha.SALDOATUAL,
                        };

                    regras.Add(resumo);
                }

                return new ListResponse<ResumoExtratoCampanha>(regras);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                return ex.Response.ToListResponse<ResumoExtratoCampanha>();
            }
            #pragma warning disable CA1031 // Do not catch general exception types
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new ListResponse<ResumoExtratoCampanha>(ex);
            }
            #pragma warning restore CA1031 // Do not catch general exception types
        }
    }
}
