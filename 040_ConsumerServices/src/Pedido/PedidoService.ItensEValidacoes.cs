/*
 * Part of the order service that adds, edits and soft-deletes order items, computes order values
 * and runs the checks done before closing an order or issuing an NFC-e. The public add and delete
 * methods wrap internal workers in a retry that fires only on one Firebird error code; the workers
 * run on the shared Db context inside their own database transactions. Item edits call into the
 * stock service (estSrv) for each quantity difference, save after each step, and commit only when
 * no item came back short of stock. Otherwise they roll back and undo the tracked changes on the
 * context. The validation methods never throw; they turn failures into response objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Linq;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Common.Idiomas.Extensions;
using Consumer.Core.Json;
using Consumer.PaymentHub.Provider;
using Consumer.Resources.Services;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Data.Context;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using Consumer.Services.Infra;
using System.Data;
using MoreLinq;
using Consumer.Services.Fiscal;
using Consumer.Services.Config;
using Consumer.Services.PaymentHub;
using FirebirdSql.Data.FirebirdClient;
using Consumer.Services.Tef;
using TS.Componente.Fiscal;
using System.Data.SqlClient;
using System.Threading;
using static Consumer.Resources.Services.PedidoServiceRes;
using System.Linq.Expressions;
using System.Transactions;
using Consumer.Services.Estoque;
using DeliveryIntegration.Service;
using Consumer.Resources;

namespace Consumer.Services.Pedido
{
    public partial class PedidoService : ServiceContext
    {
        public SingleResponse<List<ItemSemEstoque>> AdicionarItemPedido(List<ITENSPEDIDO> itensPedidoAdd, decimal quantidade, int codigoPedido, int? codigoColaborador, bool agruparItens, int? codigoUsuario, PEDIDOS pedido = null, bool skipPromocao = false, bool manterQuantidadeComplementos = false, CAMPANHACONTATO campanhaContato = null)
        {
            SingleResponse<List<ItemSemEstoque>> response = new SingleResponse<List<ItemSemEstoque>>();
            response.Success = false;
            try
            {
                // First attempt. The retry below runs only if this throws the specific Firebird
                // error, so the Success = false set above is replaced by whatever the worker
                // returns.
                response = AdicionarItemPedidoInternal(itensPedidoAdd, quantidade, codigoPedido, codigoColaborador, agruparItens, codigoUsuario, pedido, skipPromocao, manterQuantidadeComplementos, campanhaContato);
            }
            catch (Exception ex)
            {
                // The Firebird exception is looked for exactly two InnerException levels down. An
                // FbException at any other depth, or a null at either level, yields null and the
                // error is rethrown unchanged.
                var exception = ex?.InnerException?.InnerException as FbException;
                if (exception?.ErrorCode == 335544345)
                {
                    // Up to three more attempts, each after a 300 ms pause, so at most four calls
                    // in total. The first attempt that succeeds returns at once.
                    for (int i = 0; i < 3; i++)
                    {
                        try
                        {
                            System.Threading.Thread.Sleep(300);
                            response = AdicionarItemPedidoInternal(itensPedidoAdd, quantidade, codigoPedido, codigoColaborador, agruparItens, codigoUsuario, pedido, skipPromocao, manterQuantidadeComplementos, campanhaContato);
                            return response;
                        }
                        catch (Exception ex2)
                        {
                            var exception2 = ex2?.InnerException?.InnerException as FbException;
                            // A retry failing with the same code is swallowed so the loop moves
                            // on. Any other exception leaves the loop immediately.
                            if (exception2?.ErrorCode == 335544345) { }
                            else throw ex2;
                        };
                    }
                    // Reached only when all three retries hit the same code. The bare throw
                    // rethrows the exception from the first attempt, not the last retry's.
                    throw;
                }
                else throw;
            };

            return response;
        }

        //Cria cópia do item para adicionar no lugar do que faltou de arredondamento pai e filhos
        private ITENSPEDIDO DuplicarItemDeArredondamento(ITENSPEDIDO item)
        {
            // Only the listed fields are copied. CODIGO, QUANTIDADE, DATADELETE, every price
            // except PRECOCUSTO, and child items keep their defaults for the caller to fill.
            // PEDIDOS, PRODUTODETALHE and ITEMPEDIDOPAI point to the same instances as the source
            // item.
            return new ITENSPEDIDO
            {
                CODIGOCOLABORADOR = item.CODIGOCOLABORADOR,
                CODIGOPEDIDO = item.CODIGOPEDIDO,
                PEDIDOS = item.PEDIDOS,
                CODIGOPRODUTODETALHE = item.CODIGOPRODUTODETALHE,
                PRODUTODETALHE = item.PRODUTODETALHE,
                ITEMPEDIDOPAI = item.ITEMPEDIDOPAI,
                DATAHORACADASTRO = item.DATAHORACADASTRO,
                IMPRESSO = item.IMPRESSO,
                JUNCAOMESA = item.JUNCAOMESA,
                DETALHES = item.DETALHES,
                CODIGOITEMPEDIDOTIPO = item.CODIGOITEMPEDIDOTIPO,
                NOMEPRODUTO = item.NOMEPRODUTO,
                PRECOCUSTO = item.PRECOCUSTO,
                CODIGOPEDIDOORIGEM = item.CODIGOPEDIDOORIGEM
            };
        }

        /// <summary>
        /// Deletion is soft: the row gets DATADELETE and a LOG entry recording who asked, who
        /// authorised and why. The stock result is appended to MOTIVO. Everything runs in one
        /// transaction, so the delete, the log and any stock return are saved together or not at
        /// all.
        /// </summary>
        private ExecutionResponse ExcluirItemPedidoInternal(ITENSPEDIDO item, int codigoUsuarioLogin, int codigoUsuarioAdmin, string motivo, bool devolverEstoque)
        {

            ExecutionResponse response = new ExecutionResponse();
            response.Success = false;
            using (var transaction = Db.Database.BeginTransaction())
            {
                try
                {
                    item.DATADELETE = DateTime.Now;
                    LOG log = new LOG();
                    log.CODIGOITEMPEDIDO = item.CODIGO;
                    log.CODIGOUSUARIOADMIN = codigoUsuarioAdmin;
                    log.CODIGOUSUARIOLOGIN = codigoUsuarioLogin;
                    log.MOTIVO = motivo;
                    log.DATAHORAOPERACAO = DateTime.Now;
                    // The LOG is added before MOTIVO is completed below. The appends still reach
                    // the database because the entity is tracked and is saved only at SaveChanges.
                    Db.LOG.Add(log);

                    // Three outcomes for the log text: stock returned, stock controlled but not
                    // returned, or stock not controlled. Controlled means the product itself or
                    // any item on its recipe sheet (ITENSDAFICHA) has ESTOQUECONTROLADO. This
                    // requires PRODUTODETALHE and its sheet to be reachable from the item.
                    if (devolverEstoque)
                    {
                        log.MOTIVO += " " + PedidoServiceRes.DevolvidoAoEstoque;
                        // The return is recorded against the item's CODIGO, with a description
                        // built from the product name and order number.
                        estSrv.LancarDevolucao(item.CODIGO, string.Format(PedidoServiceRes.ExclusaoXDoPedido, item.NOMEPRODUTO, item.CODIGOPEDIDO), codigoUsuarioLogin);
                        Db.SaveChanges();
                    }
                    else if (item.PRODUTODETALHE.ESTOQUECONTROLADO || item.PRODUTODETALHE.ITENSDAFICHA.Any(f => f.PRODUTODETALHEITEM.ESTOQUECONTROLADO))
                    {
                        log.MOTIVO += " " + PedidoServiceRes.NaoDevolvidoAoEstoque;
                    }
                    else
                    {
                        log.MOTIVO += " " + PedidoServiceRes.EstoqueNaoControlado;
                    }

                    Db.SaveChanges();
                    transaction.Commit();
                    response.Success = true;
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    // After a rollback the pending changes, including DATADELETE and the added
                    // LOG, are discarded from the context.
                    ConsumerContext.UndoingChangesDbContextLevel(Db);
                    throw;
                }
            }
            return response;
        }

        /// <summary>
        /// Same retry scheme as AdicionarItemPedido. Each retry runs ExcluirItemPedidoInternal
        /// again with a fresh transaction, since a failed attempt rolled back and undid the context
        /// changes.
        /// </summary>
        public ExecutionResponse ExcluirItemPedido(ITENSPEDIDO item, int codigoUsuarioLogin, int codigoUsuarioAdmin, string motivo, bool devolverEstoque)
        {
           
            ExecutionResponse response = new ExecutionResponse();
            response.Success = false;
            try
            {

                response = ExcluirItemPedidoInternal(item, codigoUsuarioLogin, codigoUsuarioAdmin, motivo, devolverEstoque);
            }
            catch (Exception ex)
            {
                var exception = ex?.InnerException?.InnerException as FbException;
                if (exception?.ErrorCode == 335544345)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        try
                        {
                            System.Threading.Thread.Sleep(300);
                            response = ExcluirItemPedidoInternal(item, codigoUsuarioLogin, codigoUsuarioAdmin, motivo, devolverEstoque);
                            return response;
                        }
                        catch (Exception ex2)
                        {
                            var exception2 = ex2?.InnerException?.InnerException as FbException;
                            if (exception2?.ErrorCode == 335544345) { }
                            else throw ex2;
                        };
                    }
                    throw;
                }
                else throw;
            };

            return response;
        }

        /// <summary>
        /// Stock for an edited item is adjusted by the change in quantity, and the order totals are
        /// recalculated. The caller is expected to have already set the new QUANTIDADE on the
        /// entity.
        /// </summary>
        public List<ItemSemEstoque> AlterarQuantidadeItemPedido(ITENSPEDIDO itemPedido, decimal quantidadeOriginal, int codigoUsuario)
        {
            var itensSemEstoque = new List<ItemSemEstoque>();

            // A null QUANTIDADE always differs from quantidadeOriginal here. It is then treated as
            // 0, so with quantidadeOriginal 0 no stock is posted, but the totals are still
            // recalculated.
            if (quantidadeOriginal != itemPedido.QUANTIDADE)
            {
                // Original minus new. Going from 3 to 5 gives -2; going from 5 to 3 gives 2. The
                // list of items without stock returned by the stock service is collected for the
                // caller.
                var diferenca = quantidadeOriginal - itemPedido.QUANTIDADE.GetValueOrDefault();
                if (diferenca != 0)
                {
                    itensSemEstoque.AddRange(estSrv.LancarSaidaOuDevolucaoEditarItem(itemPedido,
                        diferenca,
                        string.Format(PedidoServiceRes.EdicaoDeXDoPedido, itemPedido.NOMEPRODUTO, itemPedido.CODIGOPEDIDO),
                        codigoUsuario,
                        false));
                    Db.SaveChanges();
                }

                if (itemPedido.CODIGOPEDIDO != null)
                {
                    var totais = CalcularTotaisPedido(itemPedido.CODIGOPEDIDO.GetValueOrDefault());
                    // A failure in the totals recalculation is only logged. It neither throws nor
                    // adds to the returned list.
                    if (totais.Success == false)
                    {
                        Logger?.WriteResponse(totais);
                    }
                }
            }

            return itensSemEstoque;
        }

        /// <summary>
        /// Applies a full item edit: observation text, quantity, and add, remove or change of
        /// complements. All stock movements happen inside one transaction. A non-empty returned
        /// list means stock was short and nothing was committed; an empty list means the edit was
        /// saved.
        /// </summary>
        public List<ItemSemEstoque> AlterarItemPedido(ITENSPEDIDO itemPedido, decimal quantidadeOriginal, List<ITENSPEDIDO> itensComplementosOriginais, int codigoUsuario, string novaObservacao)
        {
            List<ItemSemEstoque> itensSemEstoque = new List<ItemSemEstoque>();
            // utiliza transaction para desfazer a operação se falhar
            using (var transaction = Db.Database.BeginTransaction())
            {
                try
                {
                    // novaObservacao must not be null, since Trim is called on it. A blank value
                    // leaves DETALHES as it is, apart from the normalisation below.
                    if (novaObservacao.Trim().Length > 0)
                    {
                        if (!string.IsNullOrEmpty(itemPedido.DETALHES))
                        {
                            // Appends with a ", " separator unless the text already ends in a
                            // comma. For example, "sem sal" with " gelo " becomes "sem sal, gelo",
                            // while "sem sal," with "gelo" becomes "sem sal,gelo".
                            if (itemPedido.DETALHES.Trim().Last() != ',')
                                itemPedido.DETALHES = itemPedido.DETALHES + ", " + novaObservacao.Trim();
                            else
                                itemPedido.DETALHES += novaObservacao.Trim();
                        }
                        else
                        {
                            itemPedido.DETALHES = novaObservacao.Trim();
                        }
                    }

                    // Normalises DETALHES. A trailing comma is cut at its position, every comma
                    // becomes ", ", and the result is trimmed and passed through
                    // RemoveDuplicateSpaces. A null or empty value becomes "". For example,
                    // "gelo," becomes "gelo" and "sem sal,gelo" becomes "sem sal, gelo".
                    itemPedido.DETALHES = !string.IsNullOrEmpty(itemPedido.DETALHES) ?
                        itemPedido.DETALHES.Last() == ',' ?
                            itemPedido.DETALHES.Remove(itemPedido.DETALHES.LastIndexOf(',')).Replace(",", ", ").Trim().RemoveDuplicateSpaces() 
                            : itemPedido.DETALHES.Replace(",", ", ").Trim().RemoveDuplicateSpaces() 
                        : "";


                    // The parent item's quantity change is posted first. It calls Db.SaveChanges
                    // itself, but those writes stay inside this method's transaction.
                    itensSemEstoque.AddRange(AlterarQuantidadeItemPedido(itemPedido,
                       quantidadeOriginal,
                       codigoUsuario));

                    // estes foram os complementos que restaram após a execução da tela de edição
                    // precisamos fazer a diferença lançando a saída ou devolução dos itens que
                    // foram retirados da edição
                    foreach (var itemComplemento in itemPedido.ITENSPEDIDOFILHOS.Where(i => i.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == (short)ProdutoTipos.Complemento))
                    {
                        if (itensComplementosOriginais.Count(i => i.CODIGO == itemComplemento.CODIGO) > 0)
                        {
                            var complementoOriginal = itensComplementosOriginais.FirstOrDefault(i => i.CODIGO == itemComplemento.CODIGO);
                            // Signs follow the same rule as the parent item: negative when the
                            // order now holds more. A complement that was deleted and is now
                            // active posts minus its quantity. One that was active and is now
                            // deleted posts plus its quantity, with the last flag set to true.
                            if (complementoOriginal.DATADELETE != null && itemComplemento.DATADELETE == null)
                            {
                                //foi deletado e estava sem delete, retirar do estoque
                                itensSemEstoque.AddRange(estSrv.LancarSaidaOuDevolucaoEditarItem(itemComplemento,
                                    -itemComplemento.QUANTIDADE.GetValueOrDefault(),
                                    $"Edição de complemento {itemComplemento.NOMEPRODUTO} do pedido {itemComplemento.CODIGOPEDIDO}",
                                    codigoUsuario,
                                    false));
                                Db.SaveChanges();
                            }
                            else if (complementoOriginal.DATADELETE == null && itemComplemento.DATADELETE != null)
                            {
                                // estava sem data de delete, foi gravado com data de delete;
                                itensSemEstoque.AddRange(estSrv.LancarSaidaOuDevolucaoEditarItem(itemComplemento,
                                    itemComplemento.QUANTIDADE.GetValueOrDefault(),
                                    $"Edição de complemento {itemComplemento.NOMEPRODUTO} do pedido {itemComplemento.CODIGOPEDIDO}",
                                    codigoUsuario,
                                    true));
                                Db.SaveChanges();
                            }
                            else if (complementoOriginal.DATADELETE == null && itemComplemento.DATADELETE == null)
                            {
                                //não estava deletado e não esta deletado, considerar a quantidade
                                var diferenca = complementoOriginal.QUANTIDADE.GetValueOrDefault() - itemComplemento.QUANTIDADE.GetValueOrDefault();
                                if (diferenca != 0)
                                {
                                    itensSemEstoque.AddRange(estSrv.LancarSaidaOuDevolucaoEditarItem(itemComplemento,
                                    diferenca,
                                    $"Edição de complemento {itemComplemento.NOMEPRODUTO} do pedido {itemComplemento.CODIGOPEDIDO}",
                                    codigoUsuario,
                                    false));
                                    Db.SaveChanges();
                                }
                                else
                                {
                                    //Quando não há mudança na quantidade, o correto é descartar a alteração
                                    ConsumerContext.UndoingChangesDbEntityLevel(Db, itemComplemento);
                                }
                            }
                            else
                            {
                                //Estava excluído agora está excluído, o correto é "desfazer" a alteração para não marcar como modificado
                                ConsumerContext.UndoingChangesDbEntityLevel(Db, itemComplemento);
                            }
                        }
                        else
                        {
                            // A complement with no original counterpart was added during the edit,
                            // so its whole quantity is posted as negative. For example, 2 units
                            // gives -2.
                            itensSemEstoque.AddRange(estSrv.LancarSaidaOuDevolucaoEditarItem(itemComplemento,
                                    -itemComplemento.QUANTIDADE.GetValueOrDefault(),
                                    $"Edição de complemento {itemComplemento.NOMEPRODUTO} do pedido {itemComplemento.CODIGOPEDIDO}",
                                    codigoUsuario,
                                    false));
                            Db.SaveChanges();
                        }
                    }

                    // Forces the parent item to be saved with its edited DETALHES and QUANTIDADE
                    // even if change tracking did not flag it.
                    Db.Entry(itemPedido).State = EntityState.Modified;

                    Db.SaveChanges();

                    // Any shortage reported by any of the calls above rolls back every save in
                    // this transaction. Undoing the context keeps the rejected values from being
                    // saved by a later SaveChanges on the same Db.
                    if (itensSemEstoque.Count() == 0)
                    {
                        transaction.Commit();
                    }
                    else
                    {
                        transaction.Rollback();
                        ConsumerContext.UndoingChangesDbContextLevel(Db);
                    }

                    return itensSemEstoque;
                }
                catch (Exception ex)
                {
                    // desfaz quaisquer alterações se falhar
                    transaction.Rollback();
                    ConsumerContext.UndoingChangesDbContextLevel(Db);
                    // Tracked changes are discarded before rethrowing, as on the shortage path, so
                    // the shared context is left without pending edits.
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Values come from RetornarTotaisPedido. A totals failure is raised as a ResponseException
        /// and then caught below, like any other error, into a failed response whose message starts
        /// with ErroAoCalcularTotais.
        /// </summary>
        public SingleResponse<ValoresPedidoViewModel> CalcularAplicarValoresPedido(int codigoPedido, int quantidadePessoas = 1, bool aplicar = true)
        {
            SingleResponse<ValoresPedidoViewModel> response;

            try
            {
                var pedido = Db.PEDIDOS.Find(codigoPedido);

                var confignfce = Db.CONFIGNFCE.FirstOrDefault();
                var config = Db.CONFIG.FirstOrDefault();

                // An unknown code ends up as a failed response built from the not-found message,
                // not as an exception to the caller.
                if (pedido == null)
                {
                    throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codigoPedido));
                }

                ValoresPedidoViewModel item = new ValoresPedidoViewModel();
                // A deleted order reports every value as zero. PedidoEntity is still filled in
                // either way.
                if (!pedido.DATADELETE.HasValue)
                {
                    var t = RetornarTotaisPedido(codigoPedido);
                    if (!t.Success)
                    {
                        throw new ResponseException(t);
                    }
                    TotalizacaoPedido totalizacaoPedido = t.Model;

                    item.ValorDesconto = totalizacaoPedido.ValorTotalDesconto;
                    item.ValorDescontoIcmsDeson = totalizacaoPedido.ValorTotalDescontoIcmsDeson;
                    item.ValorRestantePagar = totalizacaoPedido.ValorRestantePagar;
                    item.ValorTotalItens = totalizacaoPedido.Itens.ValorTotalItensNaoGorjeta;
                    item.ValorTotalPago = totalizacaoPedido.ValorTotalPago;
                    item.ValorTotalServico = totalizacaoPedido.ValorTotalServico;
                    item.ValorEntrega = totalizacaoPedido.ValorTotalEntrega;
                    item.ValorIva = totalizacaoPedido.ValorTotalIva;
                    item.ValorTotalPagar = totalizacaoPedido.ValorTotalPedido;
                    // Decimal division without rounding. For example, 100 split among 3 gives
                    // 33.333…. A quantidadePessoas of 0 throws DivideByZeroException, which the
                    // catch turns into a failed response.
                    item.ValorPorPessoa = totalizacaoPedido.ValorTotalPedido / quantidadePessoas;
                }
                else
                {
                    item.ValorDesconto = 0;
                    item.ValorDescontoIcmsDeson = 0;
                    item.ValorRestantePagar = 0;
                    item.ValorTotalItens = 0;
                    item.ValorTotalPago = 0;
                    item.ValorTotalServico = 0;
                    item.ValorEntrega = 0;
                    item.ValorIva = 0;
                    item.ValorTotalPagar = 0;
                    item.ValorPorPessoa = 0;
                }

                item.PedidoEntity = pedido;
                response = new SingleResponse<ValoresPedidoViewModel>(item);

            }
            catch (Exception ex)
            {
                response = new SingleResponse<ValoresPedidoViewModel>(false, ErroAoCalcularTotais + " " + ex.GetInnerMostExceptionMessage());
            }
            return response;
        }

        /// <summary>
        /// Passes only when the amount to pay and the amount paid are exactly equal. Even 100.00
        /// against 99.99 fails, with both values formatted into the message. Errors are returned
        /// inside the response, not thrown.
        /// </summary>
        public IExecutionResponse ValidarPagamento(int codigoPedido)
        {
            IExecutionResponse response;
            try
            {
                var totalPagar = CalcularTotalPagar(codigoPedido);
                var totalPago = CalcularTotalPago(codigoPedido);

                if (totalPagar != totalPago)
                {
                    throw new RuleValidationException(string.Format(ValorPagoDivergeValorPagar, totalPago.ToStringLocal(), totalPagar.ToStringLocal()));
                }

                response = new ExecutionResponse();
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(ex);
            }
            return response;
        }

        public IExecutionResponse ValidarPagamento(int codigoPedido, decimal TotalFaltando)
        {
            IExecutionResponse response;
            try
            {
                var totalPagar = CalcularTotalPagar(codigoPedido);
                // This overload differs only in handing TotalFaltando to CalcularTotalPago.
                var totalPago = CalcularTotalPago(codigoPedido, TotalFaltando);

                if (totalPagar != totalPago)
                {
                    throw new RuleValidationException(string.Format(ValorPagoDivergeValorPagar, totalPago.ToStringLocal(), totalPagar.ToStringLocal()));
                }

                response = new ExecutionResponse();
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(ex);
            }
            return response;
        }

        /// <summary>
        /// The only pre-closing check is the payment match. Its failing response is passed back as
        /// it is.
        /// </summary>
        public IExecutionResponse ValidarPreFechamento(int codigoPedido)
        {
            IExecutionResponse response = ValidarPagamento(codigoPedido);
            if (!response.Success)
            {
                return response;
            }
            response = new ExecutionResponse();
            return response;
        }

        /// <summary>
        /// Checks that card and Pix payments carry the POS data needed for NFC-e. Each missing
        /// piece adds its own message, so the caller receives every problem at once.
        /// </summary>
        public IExecutionResponse ValidarPagamentosPosPix(int codigoPedido)
        {
            IExecutionResponse response;
            List<string> erros = new List<string>();
            try
            {
                var pagamentos = Db.PAGAMENTOS.Listar(codigoPedido);
                if (pagamentos.Count() > 0)
                {
                    ConfigNFCeViewModel configNFCe = srvConfigNfce.ObterConfigNFCe();
                    bool exigirInfoPOS = srvConfiguracao.RetornarConfiguracao<bool>(ParametrosEnum.ExigirInfoPagtoCartaoPix).Model;
                    // Checks run only when the NFC-e configuration exists and is active and the
                    // ExigirInfoPagtoCartaoPix parameter is on. Otherwise any list of payments
                    // passes.
                    if (configNFCe != null && configNFCe.Ativo && exigirInfoPOS)
                    {
                        foreach (var pag in pagamentos)
                        {
                            bool isDelivery = false;
                            // Payments whose order has NUMERO 0 and a DELIVERY with
                            // CODIGOTIPOENTREGA 1 are skipped entirely.
                            if (pag.PEDIDOS != null && pag.PEDIDOS.NUMERO == 0 && pag.PEDIDOS.DELIVERY != null && pag.PEDIDOS.DELIVERY.CODIGOTIPOENTREGA == 1)
                            {
                                isDelivery = true;
                            }
                            if (!isDelivery)
                            {
                                // Applies to credit, debit and the two card-brand fiscal codes
                                // listed.
                                if (pag.FORMASPAGAMENTO.CODIGOFISCAL == (short)MeioPagamentoFiscal.CartaoCredito
                                   || pag.FORMASPAGAMENTO.CODIGOFISCAL == (short)MeioPagamentoFiscal.CartaoDebito || pag.FORMASPAGAMENTO.CODIGOFISCAL == (short)CALVONO.Common.Fiscal.MeiosPgtoFiscal.mastercard
                                   || pag.FORMASPAGAMENTO.CODIGOFISCAL == (short)CALVONO.Common.Fiscal.MeiosPgtoFiscal.credicard)
                                {
                                    // The terminal requirement is met by either a POS code or a
                                    // CODTEFTRANPAYGO value. The authorization number below is
                                    // checked separately, so one payment can add two messages.
                                    if (pag.CODIGOPOS == null)
                                    {
                                        if (pag.CODTEFTRANPAYGO == null)
                                        {
                                            erros.Add($"É necessário informar a maquininha da transação POS para emissão de NFC-e no seu Estado. Cadastrar no menu APPS -> CUPOM FISCAL -> POS. Ajustar Pagamento {pag.FORMASPAGAMENTO.DESCRICAO} {pag.OPERADORACARTAO1.NOME},Valor R$ {pag.VALOR.ConverterComCasasDecimaisBr(2)}");
                                        }
                                    }
                                    if (pag.NUMEROAUTORIZACAOCARTAO == null || pag.NUMEROAUTORIZACAOCARTAO.Trim().Length == 0)
                                    {
                                        erros.Add($"É necessário informar o número de autorização da transação POS para emissão de NFC-e no seu Estado. Ajustar Pagamento {pag.FORMASPAGAMENTO.DESCRICAO} {pag.OPERADORACARTAO1.NOME},Valor R$ {pag.VALOR.ConverterComCasasDecimaisBr(2)}");
                                    }
                                }
                                if (pag.FORMASPAGAMENTO.CODIGOFISCAL == (short)MeioPagamentoFiscal.PagamentoInstantaneoPix)
                                {
                                    if (pag.NUMEROAUTORIZACAOCARTAO == null || pag.NUMEROAUTORIZACAOCARTAO.Trim().Length == 0)
                                    {
                                        erros.Add($"É necessário informar o número de identificação da transação Pix para emissão de NFC-e no seu Estado. Ajustar Pagamento {pag.FORMASPAGAMENTO.DESCRICAO} {pag.OPERADORACARTAO1.NOME},Valor R$ {pag.VALOR.ConverterComCasasDecimaisBr(2)}");
                                    }
                                }
                            }
                        }
                    }
                }
                // A failure carries the collected messages in ErrorMessages. An exception
                // anywhere, including a missing navigation property used in a message, becomes a
                // failed response instead.
                if (erros.Count == 0)
                {
                    response = new ExecutionResponse();
                }
                else
                {
                    response = new ExecutionResponse(false);
                    response.ErrorMessages = erros;
                }
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(ex);
            }
            return response;
        }

        /// <summary>
        /// Model true means at least one of the given orders has an NFC-e in one of the two
        /// situation codes listed as rejected. An empty list always gives false.
        /// </summary>
        public SingleResponse<bool> VerificarEmissaoNFCeRejeitada(List<int> codPeds)
        {
            List<short?> situacoesRejeitada = new List<short?>() { 0, 8888 };
            try
            {
                if (Db.NFCE.Where(r => codPeds.Contains(r.PEDIDO) && situacoesRejeitada.Contains(r.SITUACAONFCE)).Count() > 0)
                {
                    // With one order, the rejected NFC-e counts only if VerificarEmissaoNotaValida
                    // succeeds and reports that no valid note exists. If that call fails, the
                    // result falls through to false. With several orders, any match gives true
                    // without that check.
                    if(codPeds.Count == 1)
                    {
                        var response = VerificarEmissaoNotaValida(codPeds[0]);
                        if(response.Success && response.Model == false)
                        {
                            return new SingleResponse<bool>() { Message = $"O(s) Pedido(s) possui(em) nota rejeitada/indefinida.", Model = true };
                        }
                    }
                    else
                    {
                        return new SingleResponse<bool>() { Message = $"O(s) Pedido(s) possui(em) nota rejeitada/indefinida.", Model = true };
                    }
                }
                return new SingleResponse<bool>() { Message = $"O(s) Pedido(s) não possui(em) nota rejeitada/indefinida.", Model = false };
            }
            catch (Exception ex)
            {
                // The exception is logged and returned with Success false. Model then keeps its
                // default and should not be read as an answer.
                Logger?.WriteException(ex);
                return new SingleResponse<bool>(false, $"{PedidoServiceRes.ErroNaVerificacaoSituacaoPedido}" + " " + ex.GetInnerMostExceptionMessage());
            }
        }
    }
}
