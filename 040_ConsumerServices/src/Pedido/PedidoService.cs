/*
 * Handles orders through the inherited Db context: lookups, payment and amount totals, payment
 * reversal, and order creation and deletion. The total calculations read stored order fields,
 * payment rows and the current-account service. ExcluirPagamento checks permission and ownership,
 * soft-deletes the payment, records a cash-register outflow and unlinks the payment's items, then
 * saves once. CriarNovoPedido builds an order, and when items are given it saves the order early
 * with a deletion mark so AdicionarItemPedido gets its CODIGO. It then assigns the next free
 * ticket number and saves. ExcluirPedido runs ExcluirPedidoInterno inside a database transaction
 * and undoes context changes if anything fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.CommonObjects.Responses;
using CALVONO.Consumer.Data;
using CALVONO.Consumer.Data.Entities;
using Consumer.CommonObjects.Resultados;
using CALVONO.Common;
using CALVONO.Consumer.Data.Enumeradores;
using System.Data.Entity;
using CALVONO.Consumer.Data.Context;
using Consumer.Services.Estoque;
using Consumer.Services.Financeiro;
using CALVONO.Consumer.Data.CustomQueries.Geral;

namespace Consumer.Services.Pedido
{
    public partial class PedidoService : ServiceContext
    {
        /// <summary>
        /// Reads without change tracking and returns a response holding null when no delivery
        /// matches; any exception is wrapped in the response with a formatted message instead of
        /// being thrown.
        /// </summary>
        public SingleResponse<DELIVERY> SelecionarDeliveryIdentificador(string identificadorApp)
        {
            SingleResponse<DELIVERY> result = null;

            try
            {
                result = new SingleResponse<DELIVERY>(
                    (from r in this.Db.DELIVERY
                     where r.IDENTIFICADORAPP == identificadorApp
                     select r).AsNoTracking().FirstOrDefault()
                    );
            }
            catch (Exception e)
            {
                result = new SingleResponse<DELIVERY>(e, string.Format(Resources.Services.PedidoServiceRes.ErroAoSelecionarPedidoIdentificador, identificadorApp));
            }

            return result;
        }


        /// <summary>
        /// Sums quantity × VALORUNITARIO and quantity × ValorUnitarioServico over the order's
        /// items, rounding each sum to two places before adding them. Example: one item with
        /// quantity 3, price 1.333 and service 0.133 gives 4.00 + 0.40 = 4.40. Because ?? binds
        /// looser than +, a null from either rounded sum makes the whole result 0.
        /// </summary>
        public decimal CalcularTotalItensComTaxaServicoCalculada(int codigoPedido)
        {
            var obterPedido = (from r in this.Db.PEDIDOS
                               where r.CODIGO == codigoPedido
                               select r).FirstOrDefault();

            return Helper.ToDecimalRound(obterPedido.ITENSPEDIDO.Listar().Sum
                (i => i.QUANTIDADE *
                    i.VALORUNITARIO), 2)
                + Helper.ToDecimalRound(obterPedido.ITENSPEDIDO.Listar().Sum
                (i => i.QUANTIDADE *
                    i.ValorUnitarioServico), 2) ?? 0;

        }



        /// <summary>
        /// Combines stored totals rather than recomputing them from items. Example: items 100 +
        /// service 10 + delivery 5 + VAT 0 − discount 8 − ICMS-deson discount 2 = 105. Every term
        /// but VALORENTREGA is null-coalesced to 0.
        /// </summary>
        public decimal CalcularTotalPagar(int codigoPedido)
        {
            var obterPedido = (from r in this.Db.PEDIDOS
                               where r.CODIGO == codigoPedido
                               select r).FirstOrDefault();

            return (obterPedido.VALORTOTALITENS ?? 0) +
                    (obterPedido.TOTALSERVICO ?? 0) +
                    (obterPedido.VALORENTREGA) +
                    (obterPedido.VALORIVA ?? 0) -
                    (obterPedido.TOTALDESCONTO ?? 0) -
                    (obterPedido.TOTALDESCONTOICMSDESON ?? 0);

        }

        /// <summary>
        /// Sums the order's payment rows in memory after ToList, then adds the current-account
        /// ("fiado") total only when it is positive. Example: payments 30 and 20 with fiado 15 give
        /// 65; with fiado 0 the result is 50.
        /// </summary>
        public decimal CalcularTotalPago(int codigoPedido)
        {
            ContaCorrenteService srvCC = new ContaCorrenteService(this.Db);

            decimal totalPago = 0;

            totalPago = Helper.ToDecimal(Db.PAGAMENTOS.Listar(codigoPedido)
                                            .ToList()
                                            .Sum(r =>
                                            {
                                                return r.VALOR;
                                            }));

            decimal totalFiado = srvCC.RetornarTotalFiadoPorPedido(codigoPedido);

            if (totalFiado > 0)
            {
                totalPago += Helper.ToDecimal(totalFiado);
            }

            return totalPago;
        }

        /// <summary>
        /// Same payment sum, but a supplied TotalFaltando replaces the fiado lookup, so the
        /// current-account service is queried only when it is null. Example: payments 50 and
        /// TotalFaltando 12 give 62. Unlike fiado, a zero or negative TotalFaltando is still added.
        /// </summary>
        public decimal CalcularTotalPago(int codigoPedido,decimal? TotalFaltando)
        {
            ContaCorrenteService srvCC = new ContaCorrenteService(this.Db);

            decimal totalPago = 0;

            totalPago = Helper.ToDecimal(Db.PAGAMENTOS.Listar(codigoPedido)
                                            .ToList()
                                            .Sum(r =>
                                            {
                                                return r.VALOR;
                                            }));

            if (TotalFaltando.HasValue)
            {
                totalPago += TotalFaltando.Value;
            }
            else
            {
                decimal totalFiado = srvCC.RetornarTotalFiadoPorPedido(codigoPedido);

                if (totalFiado > 0)
                {
                    totalPago += Helper.ToDecimal(totalFiado);
                }
            }

            return totalPago;
        }


        /// <summary>
        /// Returns one operator per active (undeleted) term entry of the payment form, ordered by
        /// name, so an operator linked to several entries appears several times.
        /// </summary>
        public List<OPERADORACARTAO> ListarOperadorasCartao(int codigoFormaPagamento)
        {
            var operadoras = (from o in Db.FORMAPAGAMENTOPRAZO
                              where o.CODIGOFORMAPAGAMENTO == codigoFormaPagamento && o.DATADELETE == null
                              select o.OPERADORACARTAO)
                              .OrderBy(o => o.NOME).ToList();

            return operadoras;
        }

        /// <summary>
        /// True only when the first CONFIGNFCE row enables NFC-e and the payment form code is 3 or
        /// 4; every other case returns false.
        /// </summary>
        public bool RequerOperadoraCartao(int codigoFormaPagamento)
        {
            bool retorno = false;

            bool usaNFCe = Helper.ToBoolean(Db.CONFIGNFCE.FirstOrDefault().UTILIZANFCE);

            if (!usaNFCe)
            {
                return retorno;
            }

            if (codigoFormaPagamento == 3 || codigoFormaPagamento == 4)
            {
                retorno = true;
            }

            return retorno;
        }

        /// <summary>
        /// Checks run in order: permission, existence, not already deleted, and the payment's cash
        /// register belonging to this user. Each failure returns Sucesso false with a message and
        /// saves nothing.
        /// </summary>
        public ResultadoOperacao ExcluirPagamento(int codigoPagamento, int codigoUsuario)
        {
            ResultadoOperacao resultado = new ResultadoOperacao(false);

            if (!this.Db.ACESSO.VerificaPermissao(codigoUsuario, Permissoes.PDV_Pedidos_ExcluirPagamentos, this.Db))
            {
                resultado.Mensagem = Resources.Services.PedidoServiceRes.UsuarioSemPermissaoParaEstornoExclusoPagamentos;
                return resultado;
            }

            PAGAMENTOS pagamento = (from r in this.Db.PAGAMENTOS
                                    where r.CODIGO == codigoPagamento
                                    select r).FirstOrDefault();

            if (pagamento == null)
            {
                resultado.Mensagem = Resources.Services.PedidoServiceRes.PagamentoNaoLocalizado;
                return resultado;
            }

            if (pagamento.DATADELETE.HasValue)
            {
                resultado.Mensagem = Resources.Services.PedidoServiceRes.PagamentoJaExcluido;
                return resultado;
            }

            if (codigoUsuario != pagamento.CAIXA.USUARIOS.CODIGO)
            {
                resultado.Mensagem = Resources.Services.PedidoServiceRes.PagamentoPertenceCaixaOutroUsuario;
                return resultado;
            }


            USUARIOS usuario = this.Db.USUARIOS.Find(codigoUsuario);

            // The reversal is recorded on the payment's own cash register as TIPO "E", with
            // VALORSAIDA equal to the payment value and an observation naming the user and the
            // order.
            var caixaOperacao = new CAIXAOPERACAO
            {
                CODIGOCAIXA = pagamento.CAIXA.CODIGO,
                CODIGOFORMAPAGAMENTO = pagamento.CODIGOFORMAPAGAMENTO.Value,
                DATAOPERACAO = DateTime.Now,
                TIPO = "E",
                VALORSAIDA = pagamento.VALOR,
                OBSERVACAO = string.Format(Resources.Services.PedidoServiceRes.UsuarioExcluiuPagamentoPedidoDesseCaixa, usuario.CONTATOS.NOME, pagamento.CODIGOPEDIDO)
            };

            // For an already closed register the stored final balance is lowered by the payment.
            // Example: SALDOFINAL 500 and payment 40 give 460.
            if (pagamento.CAIXA.DATAFECHAMENTO != null)
            {
                caixaOperacao.OBSERVACAO += " " + Resources.Services.PedidoServiceRes.ValorFinalDoCaixaFoiAtualizado;
                pagamento.CAIXA.SALDOFINAL = pagamento.CAIXA.SALDOFINAL - pagamento.VALOR;
            }

            this.Db.CAIXAOPERACAO.Add(caixaOperacao);

            // This query is deferred and only runs in the foreach, after the payment has been
            // marked deleted; each item pointing at this payment gets its link cleared.
            var itensPedido = this.Db.ITENSPEDIDO.Where(r => r.CODIGOPAGAMENTO == codigoPagamento);

            // The soft delete uses server time from Queries, not the local clock.
            pagamento.DATADELETE = new Queries(this.Db).ObterDataHoraServidor();

            foreach (ITENSPEDIDO i in itensPedido)
            {
                i.CODIGOPAGAMENTO = null;
                this.Db.Entry(i).State = EntityState.Modified;
            }

            this.Db.Entry(pagamento).State = EntityState.Modified;
            // One SaveChanges stores the register operation, the balance change, the unlinked
            // items and the payment's deletion together.
            this.Db.SaveChanges();

            resultado.Mensagem = Resources.Services.PedidoServiceRes.PagamentoEstornadoExcluidoSucesso;
            resultado.Sucesso = true;

            return resultado;
        }


        /// <summary>
        /// Builds an order with only origin, number, server opening time, collaborator, creator,
        /// people count and an empty item list; it is not added to the context, so the caller must
        /// Add and save it.
        /// </summary>
        public PEDIDOS CriarPedido(CriarNovoParam param)
        {
            PEDIDOS novoPedido = this.Db.PEDIDOS.Create();

            novoPedido.CODIGOPEDIDOORIGEM = param.CodigoOrigem;
            novoPedido.NUMERO = param.Numero;
            novoPedido.DATAABERTURA = srvDb.ObterDataHoraServidor();
            novoPedido.CODIGOCOLABORADOR = param.CodigoColaborador;

            novoPedido.CODIGOUSUARIOCRIADOR = param.CodigoUsuario;

            novoPedido.QUANTIDADEPESSOAS = param.QtdPessoas;
            novoPedido.ITENSPEDIDO = new List<ITENSPEDIDO>();

            return novoPedido;
        }

        public PEDIDOS CriarNovoPedido(CriarNovoParam param)
        {
            PEDIDOS novoPedido = this.Db.PEDIDOS.Create();

            bool GarcomDefault = false;
            bool ControllerDefault = false;

            // The collaborator is kept only if they hold function code 3 when Numero is 0, or
            // function code 2 otherwise; in all other cases CODIGOCOLABORADOR stays unset.
            if (param.CodigoColaborador.HasValue)
            {
                GarcomDefault = this.Db.CONTATOFUNCAO.Any(a => a.CODIGOCONTATO == param.CodigoColaborador.Value && a.CODIGOFUNCAO == 2);
                ControllerDefault = this.Db.CONTATOFUNCAO.Any(a => a.CODIGOCONTATO == param.CodigoColaborador.Value && a.CODIGOFUNCAO == 3);

                if (param.Numero == 0)
                {
                    if (ControllerDefault)
                    {
                        novoPedido.CODIGOCOLABORADOR = param.CodigoColaborador;
                    }
                }
                else
                {
                    if (GarcomDefault)
                    {
                        novoPedido.CODIGOCOLABORADOR = param.CodigoColaborador;
                    }
                }


            }

            // The service-rate percentage is copied from the first CONFIG row only for orders
            // numbered 1 or higher.
            if (param.Numero >= 1)
            {
                novoPedido.PERCENTUALTAXASERVICO = this.Db.CONFIG.Select(r => r.TAXASERVICO).FirstOrDefault();
            }

            novoPedido.CODIGOUSUARIOCRIADOR = param.CodigoUsuarioCriador;
            novoPedido.CODIGOCONTATOCLIENTE = param.CodigoCliente;
            novoPedido.DATAABERTURA = new Queries(this.Db).ObterDataHoraServidor();
            novoPedido.NUMERO = param.Numero;
            novoPedido.NOME = param.Nome ?? string.Empty;
            novoPedido.SUBTOTALPAGO = 0;
            novoPedido.VALORTOTALITENS = 0;
            novoPedido.TOTALSERVICO = 0;
            novoPedido.TOTALDESCONTO = 0;
            novoPedido.TOTALDESCONTOICMSDESON = 0;
            novoPedido.CONTASOLICITADA = "N";
            novoPedido.IMPRESSAOSOLICITADA = "N";
            novoPedido.QUANTIDADEPESSOAS = param.QtdPessoas;
            novoPedido.CODIGOPEDIDOORIGEM = param.CodigoOrigem;
            novoPedido.TAG = param.Tag;
            novoPedido.MAQUINAIDFULL = param.MaquinaId;

            // Overrides the creator set from CodigoUsuarioCriador above: a nonzero CodigoUsuario
            // wins, and 0 leaves the creator null.
            if (param.CodigoUsuario != 0)
            {
                novoPedido.CODIGOUSUARIOCRIADOR = param.CodigoUsuario;
            }
            else
            {
                novoPedido.CODIGOUSUARIOCRIADOR = null;
            }


            // True when the first CONFIG row's AGRUPARITENS is "S"; the value is passed unchanged
            // to AdicionarItemPedido.
            bool separarItens = Db.CONFIG.Select(c => c.AGRUPARITENS).FirstOrDefault() == "S";

            // With items, the order is saved first, carrying a DATADELETE mark, so it gets a
            // CODIGO for AdicionarItemPedido; the mark is cleared after the loop and persisted by
            // the final SaveChanges.
            if (param.Items != null)
            {
                novoPedido.DATADELETE = System.DateTime.Now;
                this.Db.PEDIDOS.Add(novoPedido);
                this.Db.SaveChanges();


                foreach (var item in param.Items)
                {
                    // Each top-level item goes in together with its children except type 2, with
                    // the parent at index 0.
                    var listaItens = item.ITENSPEDIDOFILHOS.Where(f => f.CODIGOITEMPEDIDOTIPO.GetValueOrDefault() != 2).ToList();
                    listaItens.Insert(0, item);

                    // A null or zero quantity is passed as 1.
                    decimal qtd = item.QUANTIDADE ?? 0;
                    if (qtd == 0)
                    {
                        qtd = 1;
                    }

                    // && binds tighter than ||, so this matches product type 4, or type 5 with at
                    // least one type-7 child; those items get quantity and unit price zeroed,
                    // while qtd keeps the value taken before.
                    if (item.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == 4 ||
                        item.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == 5 && item.ITENSPEDIDOFILHOS.Count(f => f.CODIGOITEMPEDIDOTIPO.GetValueOrDefault() == 7) > 0)
                    {
                        item.QUANTIDADE = 0;
                        item.VALORUNITARIO = 0;
                    }

                    // Items reported without stock are appended to the caller's list, when one
                    // is given.
                    var itensSemEstoqueItem = AdicionarItemPedido(listaItens, qtd, novoPedido.CODIGO, param.CodigoColaborador.GetValueOrDefault(), separarItens, param.CodigoUsuario, novoPedido).Model;
                    if (param.ItensSemEstoque != null)
                    {
                        param.ItensSemEstoque.AddRange(itensSemEstoqueItem);
                    }
                }

                novoPedido.DATADELETE = null;
            }

            // Ticket numbers come from the first PEDIDOSENHA row and apply only when UTILIZAR is
            // "S" and MODULOS holds the letter for the order number: above 0 "M", 0 "D", -1 "B",
            // -2 "C".
            PEDIDOSENHA senha = this.Db.PEDIDOSENHA.FirstOrDefault();

            if (senha.UTILIZAR == "S" && ((novoPedido.NUMERO > 0 && senha.MODULOS.Contains("M")) || (novoPedido.NUMERO == 0 && senha.MODULOS.Contains("D")) || (novoPedido.NUMERO == -1 && senha.MODULOS.Contains("B")) || (novoPedido.NUMERO == -2 && senha.MODULOS.Contains("C"))))
            {
                // Starts at NUMEROINICIAL when no current number exists, else current + 1, then
                // skips numbers held by open, undeleted orders. Example: current 41 with 42 in use
                // gives 43, which becomes the new current.
                int proximaSenha = (!senha.NUMEROATUAL.HasValue ? senha.NUMEROINICIAL : senha.NUMEROATUAL.Value + 1);

                while (this.Db.PEDIDOS.Any(p => p.DATADELETE == null && p.DATAFECHAMENTO == null && p.SENHA == proximaSenha))
                {
                    proximaSenha++;
                }

                novoPedido.SENHA = proximaSenha;
                senha.NUMEROATUAL = proximaSenha;
            }

            // A CODIGO of 0 means the no-items path never saved the order, so it is added here;
            // otherwise it is already tracked.
            if (novoPedido.CODIGO == 0)
            {
                this.Db.PEDIDOS.Add(novoPedido);
            }

            this.Db.SaveChanges();

            return novoPedido;
        }

        /// <summary>
        /// Stamps the origin on every given item, then packs the arguments into CriarNovoParam.
        /// CodigoUsuarioCriador is left at its default, so the creator comes from codigoUsuario.
        /// </summary>
        public PEDIDOS CriarNovoPedido(int numero, string nome, int? codigoCliente, int? codigoColaborador, PedidoOrigens origem, int qtdPessoas, List<ITENSPEDIDO> items, int codigoUsuario, string tag = "M-NV", List<ItemSemEstoque> itensSemEstoque = null, string maquinaId = null)
        {
            if (items != null)
            {
                foreach (var i in items)
                {
                    i.CODIGOPEDIDOORIGEM = (int)origem;
                }
            }

            var param = new CriarNovoParam
            {
                Numero = numero,
                Nome = nome,
                CodigoCliente = codigoCliente,
                CodigoColaborador = codigoColaborador,
                CodigoOrigem = (int)origem,
                QtdPessoas = qtdPessoas,
                Items = items,
                CodigoUsuario = codigoUsuario,
                Tag = tag,
                ItensSemEstoque = itensSemEstoque,
                MaquinaId = maquinaId
            };

            return CriarNovoPedido(param);
        }

        /// <summary>
        /// Soft-deletes the order with local time and adds a LOG row with both user codes and the
        /// reason. Each listed item is returned to stock through estSrv.LancarDevolucao, saving
        /// after each one. It opens no transaction of its own and relies on ExcluirPedido for that.
        /// </summary>
        private void ExcluirPedidoInterno(int codigoPedido, int codigoUsuarioLogin, int codigoUsuarioAdmin, string motivo, List<ITENSPEDIDO> itensDevolverEstoque)
        {
            var pedido = (from r in this.Db.PEDIDOS
                          where r.CODIGO == codigoPedido
                          select r).FirstOrDefault();

            pedido.DATADELETE = System.DateTime.Now;

            var log = new LOG();
            log.CODIGOPEDIDO = pedido.CODIGO;
            log.CODIGOUSUARIOADMIN = codigoUsuarioAdmin;
            log.CODIGOUSUARIOLOGIN = codigoUsuarioLogin;
            log.MOTIVO = motivo;
            log.DATAHORAOPERACAO = DateTime.Now;

            this.Db.LOG.Add(log);

            if (itensDevolverEstoque != null)
            {
                foreach (var i in itensDevolverEstoque)
                {
                    estSrv.LancarDevolucao(i.CODIGO, Resources.Services.PedidoServiceRes.ExclusaoPedido + " " + pedido.CODIGO.ToString(), codigoUsuarioLogin);
                    Db.SaveChanges();
                }
            }

            this.Db.SaveChanges();
        }

        /// <summary>
        /// After commit the caller's entity is reloaded from the database. On any failure the
        /// transaction is rolled back, pending context changes are discarded with
        /// UndoingChangesDbContextLevel, and the exception is rethrown.
        /// </summary>
        public void ExcluirPedido(PEDIDOS pedido, int codigoUsuarioLogin, int codigoUsuarioAdmin, string motivo, List<ITENSPEDIDO> itensDevolverEstoque)
        {
            using (var tran = Db.Database.BeginTransaction())
            {
                try
                {
                    ExcluirPedidoInterno(pedido.CODIGO, codigoUsuarioLogin, codigoUsuarioAdmin, motivo, itensDevolverEstoque);

                    tran.Commit();

                    this.Db.Entry(pedido).Reload();
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    ConsumerContext.UndoingChangesDbContextLevel(Db);
                    throw ex;
                }

            }
        }

    }
}
