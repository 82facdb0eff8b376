/*
 * Manages a customer's running account, where each entry holds a starting balance, one credit or
 * debit, and a final balance chained from the customer's latest entry. Estornar reverses one entry
 * by appending a mirror entry and updates the balance copy on the customer contact. It can also
 * reverse the linked payment through CaixaService on the same context, and it saves everything in
 * one SaveChanges. EstornarPedido reverses all entries of an order inside a transaction, and
 * refuses if any of them already has a reversal. RetornarTotalFiadoPorPedido totals an order's
 * entries.
 */
using Consumer.CommonObjects.Responses;
using System;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System.Linq;
using Consumer.Resources;
using System.Data.Entity;
using CALVONO.Common.Extensions;
using Consumer.Resources.Services;

namespace Consumer.Services.Financeiro
{
    public class ContaCorrenteService
    {
        private ConsumerContext db;
        private DbService dbService;

        public ContaCorrenteService(ConsumerContext context)
        {
            this.db = context;
            Inicializar();
        }

        private void Inicializar()
        {
            this.dbService = new DbService(null, this.db);
        }



        /// <summary>
        /// Adds the sum of CREDITO to the sum of DEBITO over the order's entries; a sum over no
        /// rows or only nulls is null and counts as 0. For example, credits of 100 and debits of
        /// -40 give 60.
        /// </summary>
        public decimal RetornarTotalFiadoPorPedido(int codigoPedido)
        {
            return (this.db.CONTACORRENTE.Where(r => r.CODIGOPEDIDO == codigoPedido).Sum(r => r.CREDITO) ?? 0) +
                (this.db.CONTACORRENTE.Where(r => r.CODIGOPEDIDO == codigoPedido).Sum(r => r.DEBITO) ?? 0);
        }


        public ExecutionResponse Estornar(int codigoContaCorrente, ParametroEstorno param)
        {
            int sinal = -1;
            ExecutionResponse ret = null;
            bool alterou = false;

            // Shares this context, so the payment reversal below is staged with aplicar false and
            // written by this method's own SaveChanges.
            CaixaService cservice = new CaixaService(this.db);

            

            // Defaults are written back into the caller's param object.
            if (param.Origem == null)
                param.Origem = "N/D";

            if (param.Observacao == null)
                param.Observacao = "";


            try
            {

                CONTACORRENTE contaestornar = this.db.CONTACORRENTE.Where(r => r.CODIGO == codigoContaCorrente).FirstOrDefault();

                if (contaestornar == null)
                {
                    ret = new ExecutionResponse(false, string.Format(ContaCorrenteServiceRes.ContaCorrenteNaoLocalizado, codigoContaCorrente));
                    return ret;
                }

                // An entry can be reversed only when exactly one of CREDITO and DEBITO is set.
                if (contaestornar.CREDITO == null && contaestornar.DEBITO == null ||
                    contaestornar.CREDITO != null && contaestornar.DEBITO != null)
                {
                    ret = new ExecutionResponse(false, ContaCorrenteServiceRes.ImpossivelEstornarEsteLancamento);
                    return ret;
                }

                // The customer's entry with the highest CODIGO holds the current balance, which
                // becomes the reversal's starting balance.
                CONTACORRENTE ultima = this.db.CONTACORRENTE.Where(r => r.CODIGOCLIENTE == contaestornar.CODIGOCLIENTE)
                    .OrderByDescending(r => r.CODIGO).Take(1).FirstOrDefault();

                decimal? credito = null;
                decimal? debito = null;

                decimal? saldoinicial = ultima.SALDOFINAL;
                decimal? saldofinal = null;


                // A credit is made negative and a debit positive, and the two then swap columns in
                // the new entry. From a balance of 200, reversing CREDITO 50 gives DEBITO -50 and
                // a final balance of 150; reversing DEBITO -30 gives CREDITO 30 and 230. A credit
                // of 0 or less, or a debit of 0 or more, is used unchanged.
                if (contaestornar.CREDITO != null)
                {
                    credito = contaestornar.CREDITO;
                    if (credito > 0)
                        credito = credito * sinal;

                    saldofinal = saldoinicial + credito.Value;
                } 
                else
                {
                    if (contaestornar.DEBITO != null)
                    {
                        debito = contaestornar.DEBITO;
                        if (debito < 0)
                            debito = debito * sinal;

                        saldofinal = saldoinicial + debito.Value;
                    }
                }

                string obs = string.Format(ContaCorrenteServiceRes.ObsLancamento,
                    param.Origem, contaestornar.DATAHORA.ToString(FormatoRes.DataHora), contaestornar.CODIGO, param.Observacao);


                obs = obs.Trim();

                // CODIGOCONTAESTORNADA links the reversal to the original entry, and
                // EstornarPedido checks this link to find orders already reversed.
                CONTACORRENTE nova = new CONTACORRENTE()
                {
                    DATAHORA = this.dbService.ObterDataHoraServidor(),
                    CODIGOCLIENTE = contaestornar.CODIGOCLIENTE,
                    CODIGOUSUARIO = param.CodigoUsuario,
                    CODIGOCONTAESTORNADA = contaestornar.CODIGO,
                    OBSERVACAO = obs,
                    SALDOINICIAL = saldoinicial,
                    CREDITO = debito,
                    DEBITO = credito,
                    SALDOFINAL = saldofinal
                };

                this.db.CONTACORRENTE.Add(nova);


                // The contact's current balance is set to the new entry's final balance.
                CONTATOS c = this.db.CONTATOS.Where(r => r.CODIGO == contaestornar.CODIGOCLIENTE).FirstOrDefault();
                c.SALDOATUALCONTACORRENTE = saldofinal.GetValueOrDefault();
                this.db.Entry(c).State = EntityState.Modified;

               


                /* Opção para remover a referência de pagamento (codigopagamento) da conta corrente */
                if (param.RemoverRecebimento && contaestornar.CODIGOPAGAMENTO != null && contaestornar.CODIGOPAGAMENTO != null)
                {
                    // The linked payment is reversed with aplicar false, and then the link on the
                    // original entry is dropped.
                    string obscaixa = string.Format(ContaCorrenteServiceRes.FiadoContaCorrente, contaestornar.CODIGOCLIENTE);
                    cservice.EstornarPagamento(contaestornar.CODIGOPAGAMENTO.GetValueOrDefault(), param.CodigoUsuario, obscaixa, false);

                    contaestornar.CODIGOPAGAMENTO = null;
                    alterou = true;
                }


                // Clearing CODIGOPEDIDO removes the original entry from the order's totals and
                // from later EstornarPedido runs for that order.
                if (param.RemoverReferenciaPedidoEstorno && contaestornar.CODIGOPEDIDO != null)
                {
                    contaestornar.CODIGOPEDIDO = null;
                    alterou = true;
                }

                if (alterou)
                    this.db.Entry(contaestornar).State = EntityState.Modified;

                // This single save writes the new entry, the contact balance, the original entry's
                // changes and any staged payment reversal.
                this.db.SaveChanges();

                ret = new ExecutionResponse();
            }
            catch (Exception e)
            {
                // Exceptions are caught here, so callers see a failure only through the response.
                ret = new ExecutionResponse(false, ContaCorrenteServiceRes.EstornoContaCorrente + " - " + e.GetInnerMostExceptionMessage());
            }

            return ret;
        }


        /// <summary>
        /// ignorarSeHouveEstorno only chooses whether an existing reversal is reported as success
        /// or as failure; either way nothing is reversed.
        /// </summary>
        public ExecutionResponse EstornarPedido(int codigoPedido, int codigoUsuario, string origem, string observacao, bool ignorarSeHouveEstorno = false)
        {
            ExecutionResponse ret = null;
            DbContextTransaction transacao = null;

            try
            {

                System.Collections.Generic.List<int?> fiadosnull = new System.Collections.Generic.List<int?>();

                var fiados = this.db.CONTACORRENTE.Where(r => r.CODIGOPEDIDO == codigoPedido).Select(r => r.CODIGO).ToList();
                fiados.ForEach(r => { fiadosnull.Add(r); });

                // Any reversal pointing at one of the order's entries means the order was already
                // reversed by hand, in part or in full, so the whole batch is skipped.
                if (this.db.CONTACORRENTE.Where(r => fiadosnull.Contains(r.CODIGOCONTAESTORNADA)).Count() > 0)
                {
                    if(!ignorarSeHouveEstorno)
                    {
                        ret = new ExecutionResponse(false, ContaCorrenteServiceRes.ExistemItensDaContaCorrenteJaForamEstornados);
                        return ret;
                    }
                    ret = new ExecutionResponse(true, "O lançamento no fiado já foi estornado manualmente. \r\nVerifique a conta corrente do cliente para verificar esse estorno.");

                    return ret;
                }

                // A transaction is opened only when none is active; an outer transaction is left
                // to its owner to commit or roll back.
                if (this.db.Database.CurrentTransaction == null)
                    transacao = this.db.Database.BeginTransaction();

                foreach (int codigoContaCorrente in fiados)
                {

                    // The reversed entries lose their order reference but keep their payment
                    // links.
                    ParametroEstorno p = new ParametroEstorno()
                    {
                        CodigoUsuario  = codigoUsuario,
                        RemoverRecebimento = false,
                        RemoverReferenciaPedidoEstorno = true,
                        Origem = origem,
                        Observacao = observacao
                    };

                    // Each Estornar saves on its own; a failure partway through rolls back the
                    // earlier reversals through the enclosing transaction.
                    ExecutionResponse retEstornaFiado = this.Estornar(codigoContaCorrente,p);

                    if (!retEstornaFiado.Success)
                    {
                        return retEstornaFiado;
                    }

                }


                // Commits only a transaction opened by this method.
                if (transacao != null)
                    transacao.Commit();

                ret = new ExecutionResponse();
            }
            catch (Exception e)
            {
                ret = new ExecutionResponse(false, ContaCorrenteServiceRes.EstornoContaCorrentePeloPedido + " - " + e.GetInnerMostExceptionMessage());
            }
            finally
            {
                if (transacao != null)
                    transacao.Dispose();
            }

            return ret;
        }

    }
}
