/*
 * Turns the answers a user picked in a product wizard into three results: a priced choice model, a
 * list of summary display rows, and the item structures used to insert the order.
 * CriarListaEscolhas builds the EscolhaRespostasModel from a product detail and the chosen
 * answers, and splits a pizza into equal fractional parts. CriarResumo and
 * FormatarRespostasParaInsercao both read that model. Both branch on the same order setting,
 * VincularRespostasWizardItemPai: when it is set, answers are grouped by type under the parent
 * item; when it is not, answers are walked in order and attached to the product that came before
 * them. Each method catches any exception, logs it, and returns it inside the response instead of
 * throwing.
 */
using Consumer.Common.Misc.Sequences;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using Microsoft.IdentityModel.Tokens;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.V20.Pedidos
{
    /// <summary>
    /// Este serviço é responsavel por todas as regras e
    /// implementações de operações referente ao WIZARD.
    /// </summary>
    public class WizardService : ServiceUnit, Consumer.ServiceAbstractions.Services.Pedidos.IWizardService
    {
        /// <summary>
        /// Builds the choice model for one product detail. The principal answer starts as one unit
        /// of the product at its sale price. When pizza parts are given, a parts list is built and
        /// the principal is zeroed, so the price is carried by the parts. respostasEscolhidas is
        /// passed through untouched. partesEscolhidas must not be null: a null list makes the Count
        /// check throw, and the caller gets an error response.
        /// </summary>
        public CommonObjects.Responses.SingleResponse<Consumer.ServiceAbstractions.Services.Pedidos.WizardModels.EscolhaRespostasModel> CriarListaEscolhas(int codProdutoDetalhe, List<Consumer.ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida> respostasEscolhidas, List<Consumer.ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida> partesEscolhidas)
        {
            const int QUANTIDADE = 1; // Por serem sempre apenas um, o item pai de cada parte e a pizza.
            SingleResponse<ServiceAbstractions.Services.Pedidos.WizardModels.EscolhaRespostasModel> response;
            List<ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida> returnPartes = null;
            try
            {
                // If Find yields null for the code, the property reads just below throw, and the
                // catch turns that into an error response.
                PRODUTODETALHE parentProdutoDetalhe = Options.Unit.ProdutoDetalhe.Find(codProdutoDetalhe);
                var returnPrincipal = new ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida{
                    TipoResposta = WizardTiposRespostas.PDV_WIZARD_TIPORESPOSTA_PRODUTO,
                    ItemPai = true,
                    CodigoProdutoDetalhe = parentProdutoDetalhe.CODIGO,
                    Descricao = parentProdutoDetalhe.NomeExtendido,
                    ValorUnitario = parentProdutoDetalhe.PRECOVENDA,
                    Quantidade = QUANTIDADE
                };
                // Adaptando no padrão se for wizard de Pizza.
                if (partesEscolhidas.Count > 0)
                {
                    // Copies the list so that inserting the base part does not change the caller's
                    // list. The part objects themselves are shared, so the quantity, price and
                    // description edits below also show on the caller's answers.
                    returnPartes = new List<ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida>(partesEscolhidas);
                    // Base part for the pizza itself. It is named after the product, priced at the
                    // detail's sale price, and later counted as one of the fractions.
                    ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida returnParteTipoPizza = new ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida{
                        TipoResposta = WizardTiposRespostas.PDV_WIZARD_TIPORESPOSTA_PRODUTO,
                        CodigoProdutoDetalhe = returnPrincipal.CodigoProdutoDetalhe,
                        Descricao = parentProdutoDetalhe.PRODUTOS.NOME,
                        ObservacaoCupom = parentProdutoDetalhe.PRODUTOS.NOME,
                        ValorUnitario = returnPrincipal.ValorUnitario
                    };
                    // Inserting before the count is taken makes the base part one of the
                    // divisions. For example, two chosen flavours give three parts.
                    returnPartes.Insert(0, returnParteTipoPizza);
                    // Reads the product settings once, outside the loop. Only
                    // CobrarPizzaValorMaior is used here.
                    ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels.ProdutoConfig produtoConfig = ConfiguracaoFlyweight.GetProdutoConfig(false);
                    // Taken once, after the insert, so every part is divided by the same total.
                    Decimal divisaoPartes = returnPartes.Count;
                    // Each part gets an equal fraction rounded to four places. Three parts give
                    // 0.3333 each, so the fractions can add up to slightly less than one. With
                    // CobrarPizzaValorMaior set, every part takes the highest unit price in the
                    // list. Max is read again on each pass, but parts are only ever raised to that
                    // same maximum, so its value does not change during the loop. Without the
                    // setting, each part keeps its own price.
                    foreach (ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida parte in returnPartes)
                    {
                        // PartesPizzas = Divide a quantidade pela qtde de fatias
                        parte.Quantidade = Math.Round(1M / divisaoPartes, 4);
                        // Recalcula valor então de acordo com o valor total e o maior sabor da pizza.
                        parte.ValorUnitario = produtoConfig.CobrarPizzaValorMaior ? returnPartes.Max(new Func<ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida, decimal>(m => m.ValorUnitario)) : parte.ValorUnitario;
                        // Adds the fraction label in front of the description, e.g. "1/3 " for
                        // three parts. The count is a whole decimal, so it prints with no decimal
                        // places.
                        parte.Descricao = string.Format("1/{0} ", divisaoPartes) + parte.Descricao;
                    }
                    // Once parts exist, the principal carries no quantity or price, so the total
                    // comes only from the parts. Its description becomes the custom product type
                    // followed by the size description.
                    returnPrincipal.Quantidade = 0M;
                    returnPrincipal.ValorUnitario = 0M;
                    returnPrincipal.Descricao = parentProdutoDetalhe.TipoProdutoPersonalizado + " " + parentProdutoDetalhe.PRODUTOTAMANHO.DESCRICAO;
                }
                // Partes stays null when no parts were chosen. Both later methods use that null,
                // or an empty list, to tell a plain product from a pizza.
                response = new SingleResponse<ServiceAbstractions.Services.Pedidos.WizardModels.EscolhaRespostasModel>(new ServiceAbstractions.Services.Pedidos.WizardModels.EscolhaRespostasModel {
                    Principal = returnPrincipal,
                    Partes = returnPartes,
                    Respostas = respostasEscolhidas
                });
            }
            catch (Exception e)
            {
                // Logger may be null; then nothing is logged, but the error is still returned.
                Logger?.WriteException(e);
                // The exception travels back inside the response, so callers must check the
                // response rather than expect a throw.
                response = new SingleResponse<ServiceAbstractions.Services.Pedidos.WizardModels.EscolhaRespostasModel>(e);
            }
            return response;
        }

        /// <summary>
        /// Builds the summary rows for a choice, sorted at the end by Tipo and then Ordem. Tipo
        /// values are single-digit strings, so the string sort keeps them in numeric order. Ordem
        /// is one running counter, so rows with the same Tipo keep the order in which they were
        /// added. Escolha.Principal and Escolha.Respostas must not be null; Partes may be null.
        /// </summary>
        public CommonObjects.Responses.ListResponse<Consumer.ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView> CriarResumo(Consumer.ServiceAbstractions.Services.Pedidos.WizardModels.EscolhaRespostasModel escolha)
        {
            // Used in the unlinked branch. A product quantity above this value triggers the
            // complement check, and subtracting it from the counter gives the Ordem just assigned.
            int QUANTIDADE = 1;
            CommonObjects.Responses.ListResponse<Consumer.ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView> response;
            // Shared counter for every row's Ordem. The post-increment gives each row the next
            // value, starting at 0 for the principal.
            int ordem = 0;
            List<ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView> resposta = new List<ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView>();
            try
            {
                // Principal row. Tipo "1" sorts it first in both layouts, and its Ordem 0 keeps it
                // out of the shifting done in the unlinked branch.
                ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView item = new ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView{
                    Tipo = "1",
                    Descricao = escolha.Principal.Descricao,
                    Qtde = escolha.Principal.Quantidade,
                    Vunit = escolha.Principal.ValorUnitario,
                    Ordem = ordem++
                };
                resposta.Add(item);
                // Chooses between two layouts: rows grouped by answer type under the parent, or a
                // running list where each answer follows the product it came after.
                bool vincularRespostas = ConfiguracaoFlyweight.GetPedidoConfig(false).VincularRespostasWizardItemPai;
                if (vincularRespostas)
                {
                    List<ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida> list;
                    // Observation group: a header row with Tipo "3" and Tag "O", then one Tipo "4"
                    // row per observation showing its receipt text. The group is added only when
                    // at least one observation exists, so an empty header never appears.
                    if ((list = (from r in escolha.Respostas
                                    where r.TipoResposta == WizardTiposRespostas.PDV_WIZARD_TIPORESPOSTA_OBSERVACAO
                                    select r).ToList<ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida>()).Count > 0)
                    {
                        ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView respostaView = new ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView
                        {
                            Tipo = "3",
                            Descricao = Consumer.Resources.App.Forms.WizardRes.RespostaObservacoes,
                            Ordem = ordem++,
                            Tag = "O"
                        };
                        resposta.Add(respostaView);
                        foreach (ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida wizardRespostaEscolhida in list)
                        {
                            respostaView = new ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView
                            {
                                Tipo = "4",
                                Descricao = "\t\t" + wizardRespostaEscolhida.ObservacaoCupom,
                                Ordem = ordem++
                            };
                            resposta.Add(respostaView);
                        }
                    }
                    // Complement group: a header with Tipo "5" and Tag "C", then Tipo "6" rows
                    // marked with "+" that carry quantity and unit price.
                    if ((list = (from r in escolha.Respostas
                                    where r.TipoResposta == WizardTiposRespostas.PDV_WIZARD_TIPORESPOSTA_COMPLEMENTO
                                    select r).ToList<ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida>()).Count > 0)
                    {
                        ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView respostaView = new ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView
                        {
                            Tipo = "5",
                            Descricao = Consumer.Resources.App.Forms.WizardRes.RespostaComplementos,
                            Ordem = ordem++,
                            Tag = "C"
                        };
                        resposta.Add(respostaView);
                        foreach (ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida wizardRespostaEscolhida in list)
                        {
                            respostaView = new ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView
                            {
                                Tipo = "6",
                                Descricao = "\t\t+ " + wizardRespostaEscolhida.Descricao,
                                Ordem = ordem++,
                                Qtde = wizardRespostaEscolhida.Quantidade,
                                Vunit = wizardRespostaEscolhida.ValorUnitario
                            };
                            resposta.Add(respostaView);
                        }
                    }
                    // Pizza parts get Tipo "2". After the sort they appear right after the
                    // principal and before the observation group, even though they are added after
                    // it here. Each row carries the fractional quantity and price set in
                    // CriarListaEscolhas.
                    if (escolha.Partes != null && escolha.Partes.Count > 0)
                    {
                        foreach (ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida wizardRespostaEscolhida in escolha.Partes)
                        {
                            ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView respostaView = new ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView
                            {
                                Tipo = "2",
                                Descricao = "\t\t+ " + wizardRespostaEscolhida.Descricao,
                                Ordem = ordem++,
                                Qtde = wizardRespostaEscolhida.Quantidade,
                                Vunit = wizardRespostaEscolhida.ValorUnitario
                            };
                            resposta.Add(respostaView);
                        }
                    }
                    // Other products: a header with Tipo "7" and Tag "P", then Tipo "8" rows.
                    // These sort last.
                    if ((list = (from r in escolha.Respostas
                                    where r.TipoResposta == WizardTiposRespostas.PDV_WIZARD_TIPORESPOSTA_PRODUTO
                                    select r).ToList<ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida>()).Count > 0)
                    {
                        ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView respostaView = new ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView
                        {
                            Tipo = "7",
                            Descricao = Consumer.Resources.App.Forms.WizardRes.RespostaOutrosProdutos,
                            Ordem = ordem++,
                            Tag = "P"
                        };
                        resposta.Add(respostaView);
                        foreach (ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida wizardRespostaEscolhida in list)
                        {
                            respostaView = new ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView
                            {
                                Tipo = "8",
                                Descricao = "\t\t" + wizardRespostaEscolhida.Descricao,
                                Ordem = ordem++,
                                Qtde = wizardRespostaEscolhida.Quantidade,
                                Vunit = wizardRespostaEscolhida.ValorUnitario
                            };
                            resposta.Add(respostaView);
                        }
                    }
                }
                else
                {
                    // Unlinked layout. Every answer row gets Tipo "2", so after the sort the rows
                    // follow their Ordem values. Rows before the first product use the short
                    // indent. After it, observations and most complements take the deeper indent
                    // to show they belong to that product.
                    string idented = "\t\t";
                    string identedComplemento = "\t\t\t\t";
                    // Becomes true at the first product and stays true. It marks that later
                    // answers follow a product.
                    bool isComplemento = false;
                    // Ordem of the first product row. Complements that are moved out of the
                    // product block are placed at this slot.
                    int ordemProduto = 0;
                    // Inicio only records whether a product has been seen. Fim is always the
                    // latest product, and its quantity is what the complement check compares
                    // against.
                    ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida wizardRespostaProdutoInicio = null;
                    ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida wizardRespostaProdutoFim = null;
                    foreach (ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida wizardResposta in escolha.Respostas)
                    {
                        ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView itemResposta;
                        // Observations have no quantity or price. They are marked with "* " at the
                        // indent that applies at that point.
                        if (wizardResposta.TipoResposta == WizardTiposRespostas.PDV_WIZARD_TIPORESPOSTA_OBSERVACAO)
                        {
                            itemResposta = new ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView
                            {
                                Tipo = "2",
                                Descricao = ((isComplemento ? identedComplemento : idented) + "* " + wizardResposta.ObservacaoCupom),
                                Ordem = ordem++
                            };
                        }
                        else
                        {
                            // A complement leaves the product block only when all of these hold:
                            // it follows a product, the latest product's quantity is above one,
                            // and the complement's quantity is not a whole multiple of that
                            // quantity. Example: a product of quantity 2 and a complement of 3
                            // give 3 % 2 = 1, so the complement moves; a complement of 4 gives 0
                            // and stays. A null product quantity makes the "above one" comparison
                            // false, so the complement stays.
                            bool inserirComplementoAposUltimoProduto = (isComplemento && wizardResposta.TipoResposta == WizardTiposRespostas.PDV_WIZARD_TIPORESPOSTA_COMPLEMENTO && wizardRespostaProdutoFim?.Quantidade > QUANTIDADE && wizardResposta.Quantidade % wizardRespostaProdutoFim?.Quantidade != 0M);
                            if (inserirComplementoAposUltimoProduto)
                            {
                                // Moves the first product row and every row after it down by one,
                                // freeing the slot at ordemProduto. The counter is then bumped so
                                // later rows stay above all the shifted values. ordemProduto
                                // itself never changes, so each later moved complement takes the
                                // same slot and pushes earlier ones down; moved complements
                                // therefore end up in reverse order.
                                foreach (ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView lastProductItem in from r in resposta
                                                                                                                            where r.Ordem >= ordemProduto
                                                                                                                            select r)
                                {
                                    lastProductItem.Ordem++;
                                }
                                ordem++;
                            }
                            // Short indent for rows before the first product, for products, and
                            // for moved complements. Deeper indent only for complements that stay
                            // under a product. The | operator binds tighter than ||, and both bind
                            // tighter than ?:. A moved complement takes ordemProduto; every other
                            // row takes the next counter value. The quantity is shown as a prefix
                            // such as "2x ".
                            itemResposta = new ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView{
                                Tipo = "2",
                                Descricao = ((!isComplemento | inserirComplementoAposUltimoProduto || wizardResposta.TipoResposta == WizardTiposRespostas.PDV_WIZARD_TIPORESPOSTA_PRODUTO ? idented : identedComplemento) + string.Format("{0}x ", wizardResposta.Quantidade) + wizardResposta.Descricao),
                                Ordem = ((!inserirComplementoAposUltimoProduto) ? (ordem++) : ordemProduto),
                                Qtde = wizardResposta.Quantidade,
                                Vunit = wizardResposta.ValorUnitario
                            };
                            // Only the first product sets ordemProduto and turns on isComplemento.
                            // Later products only replace Fim. As a result, moved complements
                            // always land before the first product, while the divisibility check
                            // uses the latest product.
                            bool isProduto = wizardResposta.TipoResposta == WizardTiposRespostas.PDV_WIZARD_TIPORESPOSTA_PRODUTO;
                            if (isProduto)
                            {
                                bool isPrimeiroProduto = wizardRespostaProdutoInicio == null;
                                if (isPrimeiroProduto)
                                {
                                    isComplemento = true;
                                    wizardRespostaProdutoInicio = wizardResposta;
                                    wizardRespostaProdutoFim = wizardResposta;
                                    // ordem was just post-incremented for this row, so subtracting
                                    // one gives this product's own Ordem.
                                    ordemProduto = ordem - QUANTIDADE;
                                }
                                else
                                {
                                    wizardRespostaProdutoFim = wizardResposta;
                                }
                            }
                        }
                        resposta.Add(itemResposta);
                    }
                }
                // Sorting by the string Tipo first keeps the principal at the top and groups the
                // rows by type. Within a Tipo, Ordem keeps the build order, including any shifts
                // made in the unlinked branch.
                response = new CommonObjects.Responses.ListResponse<Consumer.ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView>(from o in resposta orderby o.Tipo, o.Ordem select o);
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                // The exception is returned inside the response rather than thrown.
                response = new CommonObjects.Responses.ListResponse<Consumer.ServiceAbstractions.Services.Pedidos.WizardModels.RespostaView>(e);
            }
            return response;
        }

        /// <summary>
        /// Turns a choice into the item structures to insert. The first structure holds the parent
        /// item, its pizza parts and its attached children. It is followed by separate structures
        /// for extra products chosen alongside a pizza, and the whole set is repeated to match
        /// param.Quantidade. The principal's CodigoProdutoDetalhe, and that of every part,
        /// complement and product answer, must have a value. A missing one throws inside the try
        /// and comes back as an error response.
        /// </summary>
        public CommonObjects.Responses.ListResponse<Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemEstruturaModel> FormatarRespostasParaInsercao(Consumer.ServiceAbstractions.Services.Pedidos.WizardModels.FormatacaoRespostaParam param)
        {
            CommonObjects.Responses.ListResponse<Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemEstruturaModel> response;
            try
            {
                // Separate structures for extra products when the choice has pizza parts. The
                // parent structure is inserted at the front at the end.
                List<ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemEstruturaModel> estruturaPartes = new List<ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemEstruturaModel>();
                List<ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemEstruturaModel> returnResult = new List<ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemEstruturaModel>();
                ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemEstruturaModel principal = new ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemEstruturaModel();
                string observacaoTudo = string.Empty;
                // Stays true until the first product answer in the unlinked walk. Until then,
                // observations and complements attach to the parent item.
                bool isFirst = true;
                // Index in estruturaPartes of the latest extra product, used only when parts
                // exist.
                int? orderFilho = null;
                // Index in principal.Filhos of the latest child added, with pizza parts included
                // in the count.
                int? nativeInsert = null;   
                var configuracaoPedido = ConfiguracaoFlyweight.GetPedidoConfig(false);
                ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida parentAnswer = param.Escolha.Principal;
                // Parent item copied from the principal answer. A missing quantity becomes 0.
                principal.Principal = new ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemGrupoModel(     
                    new ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemModel{
                        CodigoProdutoDetalhe = parentAnswer.CodigoProdutoDetalhe.Value,
                        NomeProduto = parentAnswer.Descricao,
                        Quantidade = parentAnswer.Quantidade.GetValueOrDefault(),
                        ValorUnitario = parentAnswer.ValorUnitario,
                        CodigoColaborador = param.CodigoColaborador,
                        TipoItem = CALVONO.Common.PedidoItemTipos.PEDIDOITEM_ITEM,
                        OrigemEnum = param.Origem
                    }
                );
                // Looks the detail up again to set the item type: a product of the size type
                // becomes a pizza item.
                if (Options.Unit.ProdutoDetalhe.Find(parentAnswer.CodigoProdutoDetalhe.Value).PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.ProdutoTamanho)
                {
                    principal.Principal.Item.TipoItem = PedidoItemTipos.PEDIDOITEM_PIZZA;
                }
                // A non-null Partes means pizza parts. The parent becomes a parts container with
                // no quantity or price, which overrides the pizza type set above. Each part
                // becomes a child item with no unit price, its fraction as the quantity, and the
                // chosen option code.
                if (param.Escolha.Partes != null)
                {
                    principal.Principal.Item.TipoItem = PedidoItemTipos.PEDIDOITEM_PIZZA_PARTE;
                    principal.Principal.Item.Quantidade = 0M;
                    principal.Principal.Item.ValorUnitario = 0M;
                    foreach (ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida answerPizza in param.Escolha.Partes)
                    {
                        var item = new ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemGrupoModel(
                            new ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemModel {
                                CodigoOpcaoWizardSelecionada = answerPizza.CodigoOpcao,
                                CodigoProdutoDetalhe = answerPizza.CodigoProdutoDetalhe.Value,
                                TipoItem = CALVONO.Common.PedidoItemTipos.PEDIDOITEM_PIZZA_TIPO,
                                Quantidade = answerPizza.Quantidade.GetValueOrDefault(),
                                ValorUnitario = null,
                                CodigoColaborador = param.CodigoColaborador,
                                NomeProduto = answerPizza.Descricao,
                                OrigemEnum = param.Origem
                            }
                        );
                        Sequence32<ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemGrupoModel> estrutura = new Sequence32<ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemGrupoModel>(item);
                        principal.Filhos.Add(estrutura);
                        // Keeps nativeInsert on the last child index: 0 after the first part, then
                        // one more for each further part.
                        if (nativeInsert == null)
                        {
                            nativeInsert = new int?(0);
                        }
                        else
                        {
                            nativeInsert++;
                        }
                    }
                }
                // Linked layout: everything is attached to the parent item and grouped by type,
                // matching the linked branch of CriarResumo.
                if (configuracaoPedido.VincularRespostasWizardItemPai)
                {
                    // All observation texts are joined with ", " into one free-text note. When
                    // there are no observations the join is empty and no note is set.
                    observacaoTudo = string.Join(", ", from w in param.Escolha.Respostas
                                                        where w.TipoResposta == WizardTiposRespostas.PDV_WIZARD_TIPORESPOSTA_OBSERVACAO
                                                        select w into s
                                                        select s.ObservacaoCupom);
                    if (!string.IsNullOrEmpty(observacaoTudo))
                    {
                        principal.Principal.Item.Observacao = new ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemObservacaoModel
                        {
                            Livre = observacaoTudo
                        };
                    }
                    // Each complement is added to the parent's complement list. The list is
                    // created the first time it is needed.
                    foreach (ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida wizardResposta in (from w in param.Escolha.Respostas
                                                                                                                            where w.TipoResposta == WizardTiposRespostas.PDV_WIZARD_TIPORESPOSTA_COMPLEMENTO
                                                                                                                            select w).ToList<ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida>())
                    {
                        Sequence32<ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemModel> complemento = new Sequence32<ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemModel>(
                            new ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemModel{
                                CodigoOpcaoWizardSelecionada = wizardResposta.CodigoOpcao,
                                CodigoProdutoDetalhe = wizardResposta.CodigoProdutoDetalhe.Value,
                                NomeProduto = wizardResposta.Descricao,
                                TipoItem = CALVONO.Common.PedidoItemTipos.PEDIDOITEM_COMPLEMENTO,
                                Quantidade = wizardResposta.Quantidade.GetValueOrDefault(),
                                ValorUnitario = wizardResposta.ValorUnitario,
                                CodigoColaborador = param.CodigoColaborador,
                                OrigemEnum = param.Origem                                
                            }
                        );
                        bool semComplementos = principal.Principal.Complementos == null;
                        if (semComplementos)
                        {
                            principal.Principal.Complementos = new SequenceList32<ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemModel>();
                        }
                        principal.Principal.Complementos.Add(complemento);
                    }
                    // Product answers not flagged as the parent become children of the parent when
                    // there are no pizza parts. When parts exist, they become separate structures
                    // placed after the parent.
                    foreach (ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida wizardResposta in (from w in param.Escolha.Respostas
                                                                                                                            where w.TipoResposta == WizardTiposRespostas.PDV_WIZARD_TIPORESPOSTA_PRODUTO && w.ItemPai == false
                                                                                                                            select w).ToList<ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida>())
                    {
                        var itemProduto = new ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemGrupoModel(
                            new ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemModel{
                                CodigoOpcaoWizardSelecionada = wizardResposta.CodigoOpcao,
                                CodigoProdutoDetalhe = wizardResposta.CodigoProdutoDetalhe.Value,
                                NomeProduto = wizardResposta.Descricao,
                                TipoItem = CALVONO.Common.PedidoItemTipos.PEDIDOITEM_ITEM,
                                Quantidade = wizardResposta.Quantidade.GetValueOrDefault(),
                                ValorUnitario = wizardResposta.ValorUnitario,
                                CodigoColaborador = param.CodigoColaborador,
                                OrigemEnum = param.Origem
                            }
                        );
                        if (param.Escolha.Partes == null)
                        {
                            principal.Filhos.Add(itemProduto);
                        }
                        else
                        {
                            estruturaPartes.Add(new ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemEstruturaModel(itemProduto));
                        }
                    }
                }
                else{
                    // Unlinked layout. Answers are walked in order, and each observation or
                    // complement attaches to the item current at that point: the parent until the
                    // first product answer, then the latest product.
                    foreach (ServiceAbstractions.Services.Pedidos.WizardModels.WizardRespostaEscolhida wizardResposta in param.Escolha.Respostas)
                    {
                        if (wizardResposta.TipoResposta == WizardTiposRespostas.PDV_WIZARD_TIPORESPOSTA_OBSERVACAO)
                        {
                            if (isFirst)
                            {
                                // Before any product, the observation is appended to the parent's
                                // free text, with ", " between entries.
                                if (principal.Principal.Item.Observacao.Livre.IsNullOrEmpty())
                                {
                                    principal.Principal.Item.Observacao.Livre = wizardResposta.ObservacaoCupom;
                                }
                                else
                                {
                                    principal.Principal.Item.Observacao.Livre = principal.Principal.Item.Observacao.Livre + ", " + wizardResposta.ObservacaoCupom;
                                }
                            }
                            else if (param.Escolha.Partes == null)
                            {
                                // With no parts, the latest product is
                                // principal.Filhos[nativeInsert], because in this case only
                                // products are added to Filhos.
                                if (principal.Filhos[nativeInsert.Value].Content.Item.Observacao.Livre.IsNullOrEmpty())
                                {
                                    principal.Filhos[nativeInsert.Value].Content.Item.Observacao.Livre = wizardResposta.ObservacaoCupom;
                                }
                                else
                                {
                                    principal.Filhos[nativeInsert.Value].Content.Item.Observacao.Livre = principal.Filhos[nativeInsert.Value].Content.Item.Observacao.Livre + ", " + wizardResposta.ObservacaoCupom;
                                }
                            }
                            else if (estruturaPartes[orderFilho.Value].Principal.Item.Observacao.Livre.IsNullOrEmpty())
                            {
                                // With parts, the latest product is the structure at orderFilho in
                                // estruturaPartes.
                                estruturaPartes[orderFilho.Value].Principal.Item.Observacao.Livre = wizardResposta.ObservacaoCupom;
                            }
                            else
                            {
                                estruturaPartes[orderFilho.Value].Principal.Item.Observacao.Livre = estruturaPartes[orderFilho.Value].Principal.Item.Observacao.Livre + ", " + wizardResposta.ObservacaoCupom;
                            }
                        }
                        else if (wizardResposta.TipoResposta == WizardTiposRespostas.PDV_WIZARD_TIPORESPOSTA_COMPLEMENTO)
                        {
                            var complemento = new ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemModel {
                                CodigoOpcaoWizardSelecionada = wizardResposta.CodigoOpcao,
                                CodigoProdutoDetalhe = wizardResposta.CodigoProdutoDetalhe.Value,
                                NomeProduto = wizardResposta.Descricao,
                                TipoItem = CALVONO.Common.PedidoItemTipos.PEDIDOITEM_COMPLEMENTO,
                                Quantidade = wizardResposta.Quantidade.GetValueOrDefault(),
                                ValorUnitario = wizardResposta.ValorUnitario,
                                CodigoColaborador = param.CodigoColaborador,
                                OrigemEnum = param.Origem
                            };
                            // Complements follow the same routing as observations: the parent
                            // before the first product, then the latest product child or separate
                            // structure. Each complement list is created the first time it is
                            // needed.
                            if (isFirst)
                            {
                                if (principal.Principal.Complementos == null)
                                {
                                    principal.Principal.Complementos = new SequenceList32<ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemModel>();
                                }
                                principal.Principal.Complementos.Add(new Sequence32<ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemModel>(complemento));
                            }
                            else if (param.Escolha.Partes == null)
                            {
                                if (principal.Filhos[nativeInsert.Value].Content.Complementos == null)
                                {
                                    principal.Filhos[nativeInsert.Value].Content.Complementos = new SequenceList32<ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemModel>();
                                }
                                principal.Filhos[nativeInsert.Value].Content.Complementos.Add(new Sequence32<ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemModel>(complemento));
                            }
                            else
                            {
                                if (estruturaPartes[orderFilho.Value].Principal.Complementos == null)
                                {
                                    estruturaPartes[orderFilho.Value].Principal.Complementos = new SequenceList32<ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemModel>();
                                }
                                estruturaPartes[orderFilho.Value].Principal.Complementos.Add(new Sequence32<ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemModel>(complemento));
                            }
                        }
                        else
                        {
                            // In this branch product answers also carry CodigoItem as the item
                            // code, which the linked branch does not set.
                            var itemProduto = new ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemGrupoModel(
                                new ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemModel{
                                    CodigoOpcaoWizardSelecionada = wizardResposta.CodigoOpcao,
                                    CodigoProdutoDetalhe = wizardResposta.CodigoProdutoDetalhe.Value,
                                    NomeProduto = wizardResposta.Descricao,
                                    TipoItem = CALVONO.Common.PedidoItemTipos.PEDIDOITEM_ITEM,
                                    Quantidade = wizardResposta.Quantidade.GetValueOrDefault(),
                                    ValorUnitario = wizardResposta.ValorUnitario,
                                    CodigoColaborador = param.CodigoColaborador,
                                    OrigemEnum = param.Origem,
                                    Codigo = wizardResposta.CodigoItem
                                }
                            );
                            if (param.Escolha.Partes == null)
                            {
                                principal.Filhos.Add(itemProduto);
                                // Records the new child's index so that the observations and
                                // complements that follow attach to it.
                                if (nativeInsert == null)
                                {
                                    nativeInsert = new int?(0);
                                }
                                else
                                {
                                    nativeInsert++;
                                }
                            }
                            else
                            {
                                // With parts, the product becomes its own structure, and
                                // orderFilho points at it for the answers that follow.
                                estruturaPartes.Add(new ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemEstruturaModel(itemProduto));
                                if (orderFilho == null)
                                {
                                    orderFilho = new int?(0);
                                }
                                else
                                {
                                    orderFilho++;
                                }
                            }
                            // From here on, observations and complements no longer go to the
                            // parent.
                            isFirst = false;
                        }
                    }
                }
                // The parent structure always comes first in the result.
                estruturaPartes.Insert(0, principal);
                // A Quantidade of one or less, including zero or negative values, returns a single
                // set.
                if (param.Quantidade <= 1M)
                {
                    returnResult = estruturaPartes;
                }
                else
                {
                    // For larger quantities, the whole set is appended once for each unit of the
                    // Helper.ToInt16 count. The same instances are appended each time, not copies,
                    // so a change to one entry shows in every repeat. Example: quantity 3 with the
                    // parent and two separate products gives nine entries: parent, p1, p2, parent,
                    // p1, p2, parent, p1, p2.
                    for (int i = 1; i <= Helper.ToInt16(param.Quantidade); i++)
                    {
                        estruturaPartes.ForEach(clonedItem => { returnResult.Add(clonedItem); });
                    }
                }
                response = new CommonObjects.Responses.ListResponse<Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemEstruturaModel>(returnResult);
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                // The exception is returned inside the response rather than thrown.
                response = new CommonObjects.Responses.ListResponse<Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels.ItemEstruturaModel>(e);
            }
            return response;
        }
    }
}
