/*
 * Lets a digital-menu customer review, adjust and submit the items gathered in pedidoSession, the
 * draft order inherited from the base controller. The GET Review fills the view with the service
 * fee and menu settings. EditItem changes quantities in the draft and returns recalculated totals
 * as JSON. The POST Review checks the open order and the optional password, then hands each draft
 * item with its children to PedidoService, which saves them against the stored order. Cancel and a
 * submit that reaches its final save both empty the draft's item list, while the draft keeps its
 * order code.
 */
using System.Data.Entity;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web.Mvc;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Consumer.Data.Context;
using CALVONO.Common;
using Consumer.Services.Estoque;
using CALVONO.Consumer.Mobile.Controllers;
using Consumer.Resources.Mobile.Cardapio.Controllers;
using Consumer.Services.Config;
using Consumer.Services.Pedido;

namespace CALVONO.Consumer.Mobile.Areas.Cardapio.Controllers
{
    /// <summary>
    /// Only users in the Cliente role reach these actions, and every action also passes through
    /// ValidarPedidoActionFilter.
    /// </summary>
    [ValidarPedidoActionFilter]
    [Authorize(Roles = "Cliente")]
    public class PedidoController : BaseController
    {
        #region Review
        public ActionResult Review(bool? senhaInvalida)
        {
            // Takes the service fee from the first CONFIG row; a null value or no row gives 0.
            pedidoSession.TaxaServico = db.CONFIG.Select(c => c.TAXASERVICO).FirstOrDefault() ?? 0;
            var configSrv = new ConfiguracaoService(null, db);
            ViewBag.CardapioDigitalPermitirObservacaoPedido = configSrv.RetornarConfiguracao<bool>(ParametrosEnum.CardapioDigitalPermitirObservacaoPedido).Model;
            ViewBag.CardapioDigitalSolicitarSenha = configSrv.RetornarConfiguracao<bool>(ParametrosEnum.CardapioDigitalSolicitarSenha).Model;
            // Set only when the POST redirected back after a password mismatch, so the view can
            // flag it.
            if (senhaInvalida.HasValue)
            {
                ViewBag.SenhaInvalida = senhaInvalida;
            }
            return View(pedidoSession);
        }

        /// <summary>
        /// Submits the draft: the items come from the session, model only supplies an optional
        /// customer name, and SenhaValidacao is checked only when the password setting is on.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Review(PEDIDOS model, string SenhaValidacao)
        {

            DateTime dtStart = DateTime.Now;
            try
            {

                List<ItemSemEstoque> itensSemEstoque = new List<ItemSemEstoque>();

                // The draft must match an order still open for a table or tab; otherwise the
                // customer goes to the Avaliar page with nothing saved.
                PEDIDOS pedido = db.PEDIDOS.ListarMesasOuComandasAbertos().FirstOrDefault(p => p.CODIGO == pedidoSession.CODIGO);

                if (pedido == null)
                    return RedirectToAction("Avaliar", "Home");
                else
                    if (pedido.CONTASOLICITADA == "S")
                {
                    // Once the bill has been requested (CONTASOLICITADA is "S"), no further items
                    // are accepted.
                    Danger(PedidoControllerRes.ContaFechamento, false, 5000);
                    return RedirectToAction("Avaliar", "Home");
                }

                var configSrv = new ConfiguracaoService(null, db);
                if (configSrv.RetornarConfiguracao<bool>(ParametrosEnum.CardapioDigitalSolicitarSenha).Model == true)
                {
                    // A missing PEDIDOCARDAPIO counts as a wrong password when the setting is on.
                    if (pedido.PEDIDOCARDAPIO == null || pedido.PEDIDOCARDAPIO.SENHA != SenhaValidacao)
                    {
                        Danger(PedidoControllerRes.SenhaInvalida, false, 5000);
                        return RedirectToAction("Review", new { senhaInvalida = true });
                    }
                }

                // The tag is written and saved before the items are added and again after, so the
                // order is already tagged even if the loop below throws.
                db.PEDIDOS.AtualizarTag(pedido.CODIGO, "M-P2");
                db.SaveChanges();

                foreach (ITENSPEDIDO item in pedidoSession.ITENSPEDIDO)
                {

                    // Each draft item is bound to the stored order, given no staff member and
                    // marked as coming from the digital menu, as are its direct children;
                    // grandchildren are not touched here.
                    item.CODIGOPEDIDO = pedidoSession.CODIGO;

                    item.CODIGOCOLABORADOR = null;
                    item.CODIGOPEDIDOORIGEM = (int)PedidoOrigens.CardapioDigital;

                    foreach (var itemFilho in item.ITENSPEDIDOFILHOS)
                    {
                        itemFilho.CODIGOPEDIDOORIGEM = (int)PedidoOrigens.CardapioDigital;
                    }

                    // Complement children are left out: the service saves them under their
                    // parent. The parent is put first so it is saved before its children.
                    List<ITENSPEDIDO> itensASalvar = item.ITENSPEDIDOFILHOS.Where(f => f.CODIGOITEMPEDIDOTIPO != (int)PedidoItemTipos.QrCode).ToList();
                    itensASalvar.Insert(0, item);

                    foreach (var itemwiz in itensASalvar)
                    {
                        // A wizard option that no longer exists in WIZARDOPCOES is cleared so it
                        // is not saved.
                        if (itemwiz.OpcaoWizardSelecionada != null)
                        {
                            if (!db.WIZARDOPCOES.Where(r => r.CODIGO == itemwiz.OpcaoWizardSelecionada).Any())
                            {
                                itemwiz.OpcaoWizardSelecionada = null;
                            }
                        }
                    }
                    // Quantity passed to the service, with null or 0 becoming 1. It is read before
                    // the branch below zeroes item.QUANTIDADE, so a combo of 2 still sends qtd 2.
                    var qtd = item.QUANTIDADE ?? 0;
                    if (qtd == 0)
                        qtd = 1;

                    // Because && binds tighter than ||, this matches any combo, or a composite
                    // product with at least one composition-part child. For these the parent line
                    // is saved with zero quantity and zero unit value.
                    if (item.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Combo ||
                        item.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.ProdutoComposto && item.ITENSPEDIDOFILHOS.Count(f => f.CODIGOITEMPEDIDOTIPO == (int)PedidoItemTipos.ParteComposicao) > 0)
                    {
                        item.QUANTIDADE = 0;
                        item.VALORUNITARIO = 0;
                    }

                    // Read once per item; AGRUPARITENS equal to "S" is passed as the grouping flag
                    // to AdicionarItemPedido.
                    var agruparIndenticos = db.CONFIG.Select(c => c.AGRUPARITENS).FirstOrDefault() == "S";
                    var pedidoSrv = new PedidoService(null, db);
                    // The service returns the items it could not cover from stock; they are
                    // collected across all draft items for one message at the end.
                    itensSemEstoque.AddRange(pedidoSrv.AdicionarItemPedido(itensASalvar, qtd, pedido.CODIGO, null, agruparIndenticos, null).Model);
                }

                // The name changes only when one was entered, on both the stored order and the
                // draft.
                if (!string.IsNullOrEmpty(model.NOME))
                {
                    pedido.NOME = model.NOME;
                    pedidoSession.NOME = model.NOME;
                }

                db.PEDIDOS.AtualizarTag(pedido.CODIGO, "M-P2");
                db.SaveChanges();
                // The draft is cleared only after the final save; if anything above throws, the
                // catch shows the draft again with its items still in it.
                pedidoSession.ITENSPEDIDO.Clear();

                if (itensSemEstoque != null && itensSemEstoque.Count > 0)
                {
                    // Builds one <li> per out-of-stock item after the ItensIndisp resource text
                    // and closes it here with </ul>.
                    Warning(string.Format(PedidoControllerRes.ItensIndisp + string.Join("", itensSemEstoque.Select(s => "<li>" + s.NomeProdutoOrigem + " (" + s.NomeProduto + " - " + s.TipoProduto + ")</li>")) + "</ul>"), false, 5000);
                }
                else
                {
                    Success(string.Format(PedidoControllerRes.PedidoEnviado), true, 5000);
                }

                return RedirectToAction("Index", "Home");

            }
            catch (Exception ex)
            {
                // On any error the exception message is shown and the review view is rendered
                // again with the draft.
                Danger(string.Format(PedidoControllerRes.ErroEnviarPedido, ex.Message), true, 5000);
                return View(pedidoSession);
            }

        }
        #endregion Review

        #region EditItem
        /// <summary>
        /// Changes one draft item from the review page and answers in JSON; codigo is the item's
        /// draft code, and qtd chooses the action.
        /// </summary>
        [HttpPost]
        public ActionResult EditItem(int codigo, int qtd)
        {
            var itemAlterar = pedidoSession.ITENSPEDIDO.FirstOrDefault(ip => ip.CODIGO == codigo);

            // A combo is not incremented: a positive qtd adds a new, separate combo line with qtd
            // as its quantity and copies of the original's children and grandchildren.
            if (itemAlterar.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Combo && qtd > 0)
            {
                var itemNew = new ITENSPEDIDO();

                // New draft code is one above the highest in the draft, or 1 for an empty list;
                // e.g. codes 1, 2, 5 give 6.
                itemNew.CODIGO = pedidoSession.ITENSPEDIDO != null && pedidoSession.ITENSPEDIDO.Count > 0 ? pedidoSession.ITENSPEDIDO.Max(i => i.CODIGO) + 1 : 1;
                itemNew.CODIGOPEDIDO = pedidoSession.CODIGO;
                itemNew.CODIGOPRODUTODETALHE = itemAlterar.PRODUTODETALHE.CODIGO;
                itemNew.PRODUTODETALHE = itemAlterar.PRODUTODETALHE;
                itemNew.QUANTIDADE = qtd;
                itemNew.PRECOCUSTO = 0;
                itemNew.DETALHES = itemAlterar.DETALHES;
                itemNew.VALORUNITARIO = 0;
                
                // Children and grandchildren are new objects, so the new line shares no items with
                // the original; only product detail references are shared.
                foreach (ITENSPEDIDO itemFilho in itemAlterar.ITENSPEDIDOFILHOS.Select(i => new ITENSPEDIDO()
                {
                    PRODUTODETALHE = i.PRODUTODETALHE,
                    CODIGOPRODUTODETALHE = i.CODIGOPRODUTODETALHE,
                    ITEMPEDIDOPAI = itemNew,
                    CODIGOPAI = itemNew.CODIGO,
                    QUANTIDADE = i.QUANTIDADE,
                    VALORUNITARIO = i.VALORUNITARIO,
                    DETALHES = i.DETALHES,
                    CODIGOITEMPEDIDOTIPO = i.CODIGOITEMPEDIDOTIPO,
                    ITENSPEDIDOFILHOS = i.ITENSPEDIDOFILHOS.Select(f => new ITENSPEDIDO() 
                    { 
                        PRODUTODETALHE = f.PRODUTODETALHE,
                        CODIGOPRODUTODETALHE = f.CODIGOPRODUTODETALHE,
                        QUANTIDADE = f.QUANTIDADE,
                        VALORUNITARIO = f.VALORUNITARIO,
                        CODIGOITEMPEDIDOTIPO = f.CODIGOITEMPEDIDOTIPO
                    }).ToList()
                }))
                {
                    
                    // Children are numbered 1, 2, 3 in order, since each takes one more than the
                    // largest code already added to itemNew.
                    itemFilho.CODIGO = itemNew.ITENSPEDIDOFILHOS != null && itemNew.ITENSPEDIDOFILHOS.Count > 0 ? itemNew.ITENSPEDIDOFILHOS.Max(i => i.CODIGO) + 1 : 1;
                    
                    foreach (var item in itemFilho.ITENSPEDIDOFILHOS)
                    {
                        item.CODIGOPAI = itemFilho.CODIGO;
                        // The grandchild list is already complete here, so each takes one more
                        // than the largest code in that list at that moment.
                        item.CODIGO = itemFilho.ITENSPEDIDOFILHOS != null && itemFilho.ITENSPEDIDOFILHOS.Count > 0 ? itemFilho.ITENSPEDIDOFILHOS.Max(i => i.CODIGO) + 1 : 1;
                        item.ITEMPEDIDOPAI = itemFilho;
                    }


                    itemNew.ITENSPEDIDOFILHOS.Add(itemFilho);

                }

                pedidoSession.ITENSPEDIDO.Add(itemNew);

                // Combo additions return no totals, unlike the branch below.
                return Json(new { success = true });
            }
            else
            {

                // Fixed quantity for composite products with stock-product children.
                int qtdAninhado = 1;
                // Only qtd's sign is used here: positive adds one, negative removes one, and zero
                // drops the item.
                if (qtd > 0)
                {
                    itemAlterar.QUANTIDADE = itemAlterar.QUANTIDADE + 1;
                }
                else if (qtd < 0)
                {
                    itemAlterar.QUANTIDADE = itemAlterar.QUANTIDADE - 1;
                }

                // With qtd 0 the item leaves the draft but is still processed below if its
                // quantity is above 0; its divisor is then the quantity itself, so the children
                // keep their numbers.
                if(itemAlterar.QUANTIDADE <= 0 || qtd == 0)
                {
                    pedidoSession.ITENSPEDIDO.Remove(itemAlterar);
                }

                if (itemAlterar.QUANTIDADE > 0)
                {
                    // Such a composite product is kept at quantity 1 whatever was asked.
                    if (itemAlterar.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.ProdutoComposto && itemAlterar.ITENSPEDIDOFILHOS.Any(i => i.CODIGOITEMPEDIDOTIPO == (int)PedidoItemTipos.ProdutoEstoque))
                    {
                        itemAlterar.QUANTIDADE = qtdAninhado;
                    }
                    else
                    {
                        //pega todos os itens aninhados e multiplica pela quantidade de produtos ou combos, que foram selecionados. 
                        //divide pela antiga quantidade multiplica pela nova
                        foreach (var itemfilho in itemAlterar.ITENSPEDIDOFILHOS.ToList())
                        {
                            var qtdOriginal = itemfilho.QUANTIDADE;
                            // Rescales by new / (new − qtd). E.g. with qtd 1, quantity 2 becomes 3
                            // and a child of 4 becomes 4 / 2 × 3 = 6; a grandchild of 8 becomes 8
                            // / 4 × 6 = 12, keeping its ratio to the child.
                            itemfilho.QUANTIDADE = (itemfilho.QUANTIDADE / (itemAlterar.QUANTIDADE - qtd)) * itemAlterar.QUANTIDADE;
                            foreach (var itemsNetos in itemfilho.ITENSPEDIDOFILHOS.ToList())
                            {
                                itemsNetos.QUANTIDADE = (itemsNetos.QUANTIDADE / qtdOriginal) * itemfilho.QUANTIDADE;
                            }

                        }
                    }
                }


                // Quantities use the custom format "#x", so 3 shows as "3x" and 0 as "x"; money
                // uses the current culture's currency format.
                var results = pedidoSession.ITENSPEDIDO.Listar().Select(i => new
                {
                    codigo = i.CODIGO,
                    qtd = i.QUANTIDADE.GetValueOrDefault().ToString("#x"),
                    vlrUnitario = i.VALORUNITARIO.GetValueOrDefault().ToString("C"),
                    valorTotal = i.ValorTotal.ToString("C"),
                    filhos = i.ITENSPEDIDOFILHOS.Select(f => new
                    {
                        codigo = f.CODIGO,
                        qtd = f.QUANTIDADE.GetValueOrDefault().ToString("#x"),
                        vlrUnitario = f.VALORUNITARIO.GetValueOrDefault().ToString("C"),
                        valorTotal = f.ValorTotal.ToString("C"),
                    }).ToList()
                }).ToList();

                // empty and vazio carry the same fact. servico sums quantity ×
                // ValorUnitarioServico over the items returned by Listar, with a null product
                // adding nothing, and totalServico adds that to total.
                return Json(new
                {
                    success = true,
                    empty = !pedidoSession.ITENSPEDIDO.Listar().Any(),
                    total = pedidoSession.ITENSPEDIDO.Listar().Sum(i => i.ValorTotalIncluindoFilhos).ToString("C"),
                    servico = pedidoSession.ITENSPEDIDO.Listar().Sum(i => (i.QUANTIDADE * i.ValorUnitarioServico)).GetValueOrDefault().ToString("C"),
                    totalServico = (pedidoSession.ITENSPEDIDO.Listar().Sum(i => i.ValorTotalIncluindoFilhos) + (pedidoSession.ITENSPEDIDO.Listar().Sum(i => (i.QUANTIDADE * i.ValorUnitarioServico))).GetValueOrDefault()).ToString("C"),
                    lista = results,
                    vazio = pedidoSession.ITENSPEDIDO.Listar().Count() <= 0
                });

            }

        }
        #endregion EditItem


        #region Cancel
        /// <summary>
        /// Empties only the draft's item list and makes no database call; the draft keeps its order
        /// code.
        /// </summary>
        public ActionResult Cancel()
        {
            pedidoSession.ITENSPEDIDO.Clear();
            return RedirectToAction("Index", "Home");
        }
        #endregion Cancel
    }
}
