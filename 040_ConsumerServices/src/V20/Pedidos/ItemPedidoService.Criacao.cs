/*
 * Creates order items. Adicionar takes an item structure (a principal group plus child groups,
 * each group being an item with its complements) and adjusts it by item type and promotions, which
 * may turn it into several structures. It then saves them through AdicionarListaInterna,
 * AdicionarEstruturaInternal, ProcessarItemInternal and AdicionarItemInternal, posting a stock
 * exit after each item row is saved. Parent codes flow downward: a principal is saved first, and
 * its generated code becomes CODIGOPAI of its complements and child groups. All writes go through
 * the shared Options.Unit. Internal methods throw on failure, and the public methods turn
 * exceptions into error responses. CriarFilhosCombo and CriarEstruturaTamanho only build unsaved
 * models: combo children with split prices, and size structures with fractional flavor children.
 */
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.Common.Misc.Sequences;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Produtos.CalculoPrecoModels;
using Consumer.ServiceAbstractions.Services.Produtos.EstoqueModels;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;
using Consumer.ServiceAbstractions.Services.Promocoes;
using Consumer.ServiceAbstractions.Services.Promocoes.CampanhaModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Consumer.Services.All;
using Consumer.Services.V20.Pedidos.Extensoes;
using System;
using System.Collections.Generic;
using System.Linq;
using CALVONO.Common.Extensions;
using ItemPedidoModels = Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;

namespace Consumer.Services.V20.Pedidos
{
    public partial class ItemPedidoService
    {
        /// <summary>
        /// Links a saved order item to its chosen wizard option. The entity is validated before it
        /// is queued in the unit, so an invalid pair throws and nothing is added.
        /// </summary>
        private void AdicionarOpcaoWizardInternal(int codItemPedido, int codOpcaoWizard)
        {
            var entityOpcaoWizard = new ITEMPEDIDOWIZARDOPCAO
            {
                CODIGOITEMPEDIDO = codItemPedido,
                CODIGOWIZARDOPCAO = codOpcaoWizard
            };
            entityOpcaoWizard.GetValidationResponse().ThrowWhenFalse();

            Options.Unit.ItemPedidoWizardOpcao.Add(entityOpcaoWizard);
        }

        /// <summary>
        /// Validates and saves one item row and returns its generated code. codItemPai is null for
        /// a top-level principal and is the parent's code for complements and child groups.
        /// Wizard-option and removal-sheet rows are written after the insert because they need that
        /// code.
        /// </summary>
        private int AdicionarItemInternal(int codPedido, ItemPedidoModels.NovoItemParam param, ItemPedidoModels.ItemModel item, int? codItemPai)
        {
            try
            {
                //VALIDAÇÕES
                item.GetValidationResponse().ThrowWhenFalse();

                // The product detail must exist, because its CODIGOPRODUTO feeds the ICMS lookup
                // below. A missing detail aborts the insert before any row is built.
                var produtoDetail = Options.Unit.ProdutoDetalhe.Find(item.CodigoProdutoDetalhe);
                if (produtoDetail == null)
                {
                    throw new RuleValidationException("Não encontrado");
                }

                var observacao = item.FormatarObservacao();

                // The exempted ICMS is computed from the order, the product and the item's total.
                // A failed lookup throws before anything is added, and its two values are copied
                // into the entity.
                var retornoIcms = RetornarIcmsDesoneradoItem(codPedido, produtoDetail.CODIGOPRODUTO, item.ValorTotal);
                retornoIcms.ThrowWhenFalse();

                //ADICIONANDO
                ITENSPEDIDO itemBanco = new ITENSPEDIDO
                {
                    IMPRESSO = OpcoesSN.Nao,
                    JUNCAOMESA = OpcoesSN.Nao,

                    CODIGOPEDIDO = codPedido,
                    CODIGOCOLABORADOR = item.CodigoColaborador ?? param.CodigoColaborador,
                    CODIGOPAI = codItemPai,
                    CODIGOITEMPEDIDOTIPO = (int)item.TipoItem,
                    CODIGOPEDIDOORIGEM = 1,//aguardando mudança no script.

                    CODIGOPRODUTODETALHE = item.CodigoProdutoDetalhe,
                    NOMEPRODUTO = item.NomeProduto,
                    QUANTIDADE = item.Quantidade,
                    PRECOCUSTO = item.PrecoCusto,
                    VALORUNITARIO = item.ValorUnitario,

                    VALORITEM = item.ValorItem,
                    VALORCOMPLEMENTO = item.ValorComplemento,
                    VALORFILHO = item.ValorFilho,
                    VALORTOTAL = item.ValorTotal,

                    VALORICMSDESON = retornoIcms.Model.N28a_vICMSDeson,
                    ICMSDESONDESCNF = retornoIcms.Model.N28_ICMSDesonDescNF,

                    CODIGOITEMORIGEM = item.CodigoItemOrigem
                };
                // Origin precedence is the item's own origin first, then the request's origin, and
                // otherwise the value 1 set in the initializer.
                if (item.OrigemEnum != null)
                {
                    itemBanco.CODIGOPEDIDOORIGEM = (int)item.OrigemEnum;
                }
                else if (param.Origem != null)
                {
                    itemBanco.CODIGOPEDIDOORIGEM = (int)param.Origem;
                }

                // The registration time comes from the database server rather than the local
                // machine.
                itemBanco.DATAHORACADASTRO = Options.Unit.Db.ObterDataHoraServidor();

                // DETALHES keeps at most the first 255 characters of the formatted observation.
                itemBanco.DETALHES = observacao.LadoEsquerdo(255);
                // An empty observation is replaced by Siglas.NaoDefinido only while the entity is
                // validated, and it is set back to empty right after validation, so the saved
                // value stays empty.
                if (itemBanco.DETALHES == "")
                {
                    itemBanco.DETALHES = Siglas.NaoDefinido;
                }


                // A promotion is attached through the entity's PROMOCAO collection, not a code
                // column.
                if (item.CodigoPromocao != null)
                {
                    var promocao = Options.Unit.Promocao.Find(item.CodigoPromocao.Value);
                    itemBanco.PROMOCAO.Add(promocao);
                }

                if (param.JuncaoMesa)
                {
                    itemBanco.JUNCAOMESA = OpcoesSN.Sim;
                }

                // A null ImpressaoRealizada counts as not printed, so IMPRESSO stays Nao.
                if (item.ImpressaoRealizada.GetValueOrDefault() == true)
                {
                    itemBanco.IMPRESSO = OpcoesSN.Sim;
                }

                itemBanco.GetValidationResponse().ThrowWhenFalse();

                if (itemBanco.DETALHES == Siglas.NaoDefinido)
                {
                    itemBanco.DETALHES = "";
                }

                // The generated key returned here is the code that wizard-option and removal-sheet
                // rows are tied to, and it is also the method's result.
                var codItem = Options.Unit.PedidoItem.Add(itemBanco);

                if (item.CodigoOpcaoWizardSelecionada != null)
                {
                    AdicionarOpcaoWizardInternal(codItem, item.CodigoOpcaoWizardSelecionada.Value);
                }

                if (item.ItensFichaRemocao != null)
                {
                    // Removal-sheet entries are recorded under the user who made the request, not
                    // the item's collaborator.
                    AdicionarItensFichaInternal(codItem, param.CodigoUsuario, item.ItensFichaRemocao);
                }
                return codItem;

            }
            catch (ResponseException ex)
            {
                // Errors are logged here and rethrown, so Adicionar is the one that turns them
                // into a response.
                Logger?.WriteResponse(ex.Response);
                throw ex;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Saves one group. The group item is saved first, then each complement as its child, with
        /// a stock exit posted right after each insert. A failed exit throws and stops the
        /// remaining complements. The code returned is the group item's.
        /// </summary>
        private int ProcessarItemInternal(int codPedido, ItemPedidoModels.NovoItemParam param, ItemPedidoModels.ItemGrupoModel item, int? codItemPai)
        {
            int codItem;

            //PREENCHIMENTO DE ESTOQUE
            var paramEstoque = new LancamentoEstoqueParam()
            {
                CodigoUsuario = param.CodigoUsuario
            };

            // A single stock parameter carrying the requesting user is shared by every exit posted
            // for this group.
            codItem = AdicionarItemInternal(codPedido,  param, item.Item, codItemPai);

            srvEstoque.LancarSaida(codItem, paramEstoque).ThrowWhenFalse();

            if (item.Complementos != null)
            {
                int codItemComplemento;
                foreach (var complemento in item.Complementos)
                {
                    codItemComplemento = AdicionarItemInternal(codPedido, param, complemento.Content, codItem);
                    srvEstoque.LancarSaida(codItemComplemento, paramEstoque).ThrowWhenFalse();
                }
            }

            return codItem;
        }

        /// <summary>
        /// Saves the principal group under elemento.CodigoItemPai, then each child group under the
        /// principal's new code. Children therefore always reference a row saved earlier in the
        /// same call. Returns the principal's code.
        /// </summary>
        private int AdicionarEstruturaInternal(int codPedido,  ItemPedidoModels.NovoItemParam param, ItemPedidoModels.ItemEstruturaModel elemento)
        {
            int? codPai;

            var elemPai = elemento.Principal;
            codPai = ProcessarItemInternal(codPedido, param, elemPai, elemento.CodigoItemPai);

            foreach (var filho in elemento.Filhos)
            {
                ProcessarItemInternal(codPedido, param, filho.Content, codPai);
            }

            return codPai.Value;
        }

        /// <summary>
        /// Saves each structure in list order and returns the principal code of the first one. An
        /// empty list returns null, which Adicionar reports as a failure.
        /// </summary>
        private int? AdicionarListaInterna(int codPedido,  ItemPedidoModels.NovoItemParam param, List<ItemPedidoModels.ItemEstruturaModel> lista)
        {
            int? retorno = null;
            ItemPedidoModels.ItemEstruturaModel item;
            int codItem;
            bool possuiCampanha;
            for (int idx = 0; idx < lista.Count; idx++)
            {
                item = lista[idx];
                possuiCampanha = false;

                // The campaign adjustment runs before price calculation, so the calculation works
                // on the adjusted structure.
                if (item.CodigoCampanhaContato.HasValue)
                {
                    possuiCampanha = true;
                    item = AjustarCampanhaElementoInternal(codPedido, item);
                }

                // When the request asks for calculated values, prices are computed across the
                // structure and then summed into totals, both before insertion, so the saved rows
                // carry the results.
                if (param.CalculaValorItem)
                {
                    item = this.CalcularEstruturaGenericaInternal<ItemPedidoModels.ItemEstruturaModel, ItemPedidoModels.ItemGrupoModel, ItemPedidoModels.ItemModel>(item, false, null);
                    item = SomarEstruturaInternal(item);
                }

                codItem = AdicionarEstruturaInternal(codPedido, param, item);

                // Only the first structure's principal code is returned. Later structures from a
                // promotion split are saved but not reported.
                if (idx == 0)
                {
                    retorno = codItem;
                }

                // The redemption needs the saved item code, so it is posted after insertion with
                // ValidarSaldo set. A failure throws out of the loop and the remaining structures
                // are not processed.
                if (possuiCampanha)
                {
                    var param2 = new LancarResgateItemParam
                    {
                        ValidarSaldo = true,
                        CodigoItemPedido = codItem
                    };

                    srvCampanha.LancarResgateItem(item.CodigoCampanhaContato.Value, param2).ThrowWhenFalse();
                }
            }

            return retorno;
        }

        /// <summary>
        /// Public entry point. It mutates estrutura in place, builds the list of structures to save
        /// and returns the first principal code. Any exception becomes an error response instead of
        /// being thrown.
        /// </summary>
        public SingleResponse<int> Adicionar(int codPedido, ItemPedidoModels.NovoItemParam param, ItemPedidoModels.ItemEstruturaModel estrutura)
        {
            try
            {
                //AJUSTES DE ESTRUTURA
                if (estrutura.Principal.Item.OrigemEnum == null)
                {
                    // A principal with no origin falls back to the request's origin, then to
                    // Balcao.
                    estrutura.Principal.Item.OrigemEnum = param.Origem ?? PedidoOrigens.Balcao;
                }

                // For combos and custom sizes, the principal carries zero cost and no unit price
                // of its own.
                if (PedidoItemFuncoes.VerificarComboOuTamanhoPersonalizado(estrutura.Principal.Item.TipoItem))
                {
                    estrutura.Principal.Item.PrecoCusto = 0;
                    estrutura.Principal.Item.ValorUnitario = null;
                }

                if (estrutura.Principal.Item.TipoItem == PedidoItemTipos.CompoeTamanho)
                {
                    // A flavor-composed size drops any promotion already on its principal before
                    // the promotion step runs.
                    estrutura.Principal.Item.RemoverPromocao(true);
                }

                //AJUSTES DE PROMOÇÕES
                List<ItemPedidoModels.ItemEstruturaModel> lista = null;
                // The promotion step may replace the single structure with a list. Only table and
                // delivery products and flavor-composed sizes are adjusted; other types, or
                // IgnorarPromocao, leave lista null.
                if (param.Valor.IgnorarPromocao == false)
                {
                    if (estrutura.Principal.Item.TipoItem == PedidoItemTipos.ProdutoMesa ||
                        estrutura.Principal.Item.TipoItem == PedidoItemTipos.ProdutoEntrega)
                    {
                        lista = AjustarPromocaoProdutoInternal(codPedido, estrutura);
                    }
                    else if (estrutura.Principal.Item.TipoItem == PedidoItemTipos.CompoeTamanho)
                    {
                        lista = AjustarPromocaoProdutoTamahoPersonalizadoInternal(codPedido, estrutura);
                    }
                }

                // A null list, whether from skipped promotions or a helper returning null, falls
                // back to saving just the original structure.
                if (lista == null)
                {
                    lista = new List<ItemPedidoModels.ItemEstruturaModel>() { estrutura };
                }

                var codPai = AdicionarListaInterna(codPedido, param, lista);

                // codPai is null only when the list to save was empty.
                if (codPai == null)
                {
                    throw new Consumer.CommonObjects.RuleValidationException($"Não foi possível adicionar o item " +
                        $"{estrutura.Principal.Item.CodigoProdutoDetalhe}");
                }


                return new SingleResponse<int>(codPai.Value);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                return ex.Response.ToSingleResponse<int>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<int>(ex);
            }
        }

        /// <summary>
        /// Turns combo entries into ComboFilho groups and spreads each entry's combo price over its
        /// quantity. When the price does not divide evenly, an extra one-unit group carries the
        /// remainder. Any exception yields an error response and no partial list.
        /// </summary>
        public ListResponse<ItemPedidoModels.ItemGrupoModel> CriarFilhosCombo(List<ComboItemInfo> filhos)
        {
            ListResponse<ItemPedidoModels.ItemGrupoModel> retorno;
            List<ItemPedidoModels.ItemGrupoModel> lista = new List<ItemPedidoModels.ItemGrupoModel>();

            try
            {
                ItemPedidoModels.ItemGrupoModel novo;
                ItemPedidoModels.ItemModel item;
                ItemPedidoModels.ItemModel item2; 
                foreach (var filho in filhos)
                {
                    item2 = null;

                    item = new ItemPedidoModels.ItemModel
                    {
                        TipoItem = PedidoItemTipos.ComboFilho,
                        CodigoProdutoDetalhe = filho.CodigoProdutoDetalhe,
                        NomeProduto = filho.NomeProdutoDetalhe,
                        Quantidade = filho.Quantidade,
                    };
                    item.Observacao = new ItemPedidoModels.ItemObservacaoModel();
                    var precoComboItem = filho.PrecoNoCombo;
                    // When the quantity is 1 or less, the item keeps the whole PrecoNoCombo as its
                    // unit price.
                    if (item.Quantidade > 1)
                    {
                        precoComboItem = filho.PrecoNoCombo / filho.Quantidade;
                        precoComboItem = precoComboItem.TruncarValor();
                        
                        var prToItem = precoComboItem * filho.Quantidade;
                        var prComplemento = filho.PrecoNoCombo - prToItem;
                        // Example: PrecoNoCombo 10 with quantity 3. If truncation gives 3.33, then
                        // 3 × 3.33 = 9.99, which differs from 10. The item drops to quantity 2 at
                        // 3.33, and a clone of quantity 1 gets 10 − 6.66 = 3.34, so the two rows
                        // total 10.
                        if (prToItem != filho.PrecoNoCombo)
                        {
                            item.Quantidade--;
                            prToItem = precoComboItem * item.Quantidade;
                            prComplemento = (filho.PrecoNoCombo - prToItem).TruncarValor();

                            // The clone is taken before the item's unit price is set, so it gets
                            // its own price (the remainder) explicitly.
                            item2 = item.Clone();
                            item2.Quantidade = 1;
                            item2.ValorUnitario = prComplemento;
                        }
                    }

                    // On the split branch, the item's quantity has already been reduced by one
                    // here.
                    item.ValorUnitario = precoComboItem;
                    novo = new ItemPedidoModels.ItemGrupoModel(item);
                    lista.Add(novo);

                    if (item2 != null)
                    {
                        novo = new ItemPedidoModels.ItemGrupoModel(item2);
                        lista.Add(novo);
                    }

                }

                retorno = new ListResponse<ItemPedidoModels.ItemGrupoModel>(lista);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                retorno = new ListResponse<ItemPedidoModels.ItemGrupoModel>(ex);
            }
            return retorno;
        }

        /// <summary>
        /// Returns the group for a flavor. It reuses the existing group with the same product
        /// detail code, which keeps that group's complements, or creates an empty
        /// CompoeTamanhoFilho group. The name and fraction are overwritten either way.
        /// </summary>
        private ItemPedidoModels.ItemGrupoModel CriarFilho(List<ItemPedidoModels.ItemGrupoModel> existentes, int qtdPartes, decimal qtdItem, IProdutoDetalheVendaInfo produto)
        {
            ItemPedidoModels.ItemGrupoModel grupo;
            ItemPedidoModels.ItemGrupoModel tmp = existentes
                .Where(r => r.Item.CodigoProdutoDetalhe == produto.Codigo)
                .FirstOrDefault();

            if (tmp == null)
            {
                grupo = new ItemPedidoModels.ItemGrupoModel
                {

                    Item = new ItemPedidoModels.ItemModel
                    {
                        TipoItem = PedidoItemTipos.CompoeTamanhoFilho,
                        CodigoProdutoDetalhe = produto.Codigo,
                    },
                    Complementos = new SequenceList32<ItemPedidoModels.ItemModel>()
                };
            }
            else
            {
                grupo = tmp;
            }

            // The name always shows the share, for example "1/3 " plus the product name for three
            // flavors, even on a reused group.
            grupo.Item.NomeProduto = $"1/{qtdPartes} {produto.Nome}";
            grupo.Item.Quantidade = qtdItem;

            return grupo;
        }

        /// <summary>
        /// Cria a estrutura de tamanho, partindo da estrutura atual ou de uma nova. Com um único sabor
        /// o item principal fica como produto inteiro; com mais sabores cada sabor é adicionado
        /// como filho fracionado do item principal.
        /// </summary>
        public SingleResponse<ItemPedidoModels.ItemEstruturaModel> CriarEstruturaTamanho(ItemPedidoModels.ItemEstruturaModel estruturaAtual, ItemPedidoModels.CriacaoEstruturaTamanhoParam param)
        {
            SingleResponse<ItemPedidoModels.ItemEstruturaModel> retorno;
            ItemPedidoModels.ItemEstruturaModel novaEstrutura;
            ItemPedidoModels.ItemGrupoModel novoFilho;

            List<ItemPedidoModels.ItemGrupoModel> existentes = new List<ItemPedidoModels.ItemGrupoModel>();

            try
            {
                // When an existing structure is given, its children are collected so that flavors
                // still selected keep their groups and complements.
                if (estruturaAtual != null)
                {
                    novaEstrutura = estruturaAtual.Clone();

                    foreach (var item in novaEstrutura.Filhos)
                    {
                        existentes.Add(item.Content);
                    }
                }
                else
                {
                    novaEstrutura = new ItemPedidoModels.ItemEstruturaModel
                    {
                        Principal = new ItemPedidoModels.ItemGrupoModel
                        {
                            Item = new ItemPedidoModels.ItemModel { },
                            Complementos = new SequenceList32<ItemPedidoModels.ItemModel>()
                        },
                    };
                }

                // Filhos is rebuilt from scratch, so groups for flavors no longer selected are
                // dropped.
                novaEstrutura.Filhos = new SequenceList32<ItemPedidoModels.ItemGrupoModel>();

                // The principal flavor counts as a flavor. Example: two selected flavors give
                // qtdSabores 3, and 1/3 truncated to four places gives 0.3333 per child.
                var qtdSabores = param.SaboresSelecionados.Count + 1;
                var qtdFilhos = FormatacaoHelper.Truncar(decimal.One / Convert.ToDecimal(qtdSabores), 4);

                novaEstrutura.Principal.Item.CodigoProdutoDetalhe = param.SaborPrincipal.Codigo;
                novaEstrutura.Principal.Item.NomeProduto = (param.SaborPrincipal.NomeProdutoPersonalizado + " Inteira").ToUpper();


                if (novaEstrutura.Principal.Complementos == null)
                {
                    novaEstrutura.Principal.Complementos = new SequenceList32<ItemPedidoModels.ItemModel>();
                }

                novaEstrutura.Principal.Item.OrigemEnum = param.Origem;

                //CASO SEJA APENAS UM PRODUTO INTEIRO
                if (qtdSabores == 1)
                {
                    // With a single flavor, Filhos stays empty and the principal becomes a whole
                    // product. Its total and unit price are cleared, and a quantity of 0 becomes
                    // 1.
                    novaEstrutura.Principal.Item.TipoItem = PedidoItemTipos.ProdutoEntrega;
                    novaEstrutura.Principal.Item.NomeProduto = param.SaborPrincipal.NomeExtendidoTamanho;
                    novaEstrutura.Principal.Item.ValorTotal = null;
                    novaEstrutura.Principal.Item.ValorUnitario = null;

                    if (novaEstrutura.Principal.Item.Quantidade == 0)
                    {
                        novaEstrutura.Principal.Item.Quantidade = 1;
                    }
                }
                else
                {
                    // With several flavors, the principal becomes a composed size. The principal
                    // flavor is added as the first child, and the other flavors follow in
                    // selection order.
                    novaEstrutura.Principal.Item.TipoItem = PedidoItemTipos.CompoeTamanho;
                    novaEstrutura.Principal.Item.NomeProduto = $"{param.SaborPrincipal.NomeProdutoPersonalizado} {param.SaborPrincipal.Tamanho} - {qtdSabores} " + "Sabores";

                    novoFilho = CriarFilho(existentes, qtdSabores, qtdFilhos, param.SaborPrincipal);

                    novoFilho.Item.CodigoColaborador = param.CodigoColaborador;
                    novoFilho.Item.OrigemEnum = param.Origem;

                    // Removal-sheet items move from the principal to the first child only when no
                    // children existed before. The principal's list is cleared either way, so a
                    // reused child keeps whatever removal items its group already had.
                    if (existentes.Count == 0)
                    {
                        novoFilho.Item.ItensFichaRemocao = novaEstrutura.Principal.Item.ItensFichaRemocao;
                    }

                    novaEstrutura.Principal.Item.ItensFichaRemocao = null;

                    novaEstrutura.Filhos.Add(novoFilho);

                    foreach (var item in param.SaboresSelecionados)
                    {
                        novoFilho = CriarFilho(existentes, qtdSabores, qtdFilhos, item);
                        novoFilho.Item.CodigoColaborador = param.CodigoColaborador;
                        novoFilho.Item.OrigemEnum = param.Origem;

                        novaEstrutura.Filhos.Add(novoFilho);
                    }
                }

                retorno = new SingleResponse<ItemPedidoModels.ItemEstruturaModel>(novaEstrutura);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                retorno = new SingleResponse<ItemPedidoModels.ItemEstruturaModel>(ex);
            }
            return retorno;
        }

        /// <summary>
        /// Runs the shared generic summing for this file's concrete item-model types.
        /// </summary>
        private ItemPedidoModels.ItemEstruturaModel SomarEstruturaInternal(ItemPedidoModels.ItemEstruturaModel estrutura)
        {
            return this.SomarEstruturaGenericaInternal<ItemPedidoModels.ItemEstruturaModel, ItemPedidoModels.ItemGrupoModel, ItemPedidoModels.ItemModel>(estrutura);
        }

        /// <summary>
        /// Prices each complement against the parent item's product detail. Cost is always
        /// refreshed. A null Complementos yields an empty list, and a failed price lookup throws.
        /// </summary>
        private SequenceList32<ItemPedidoModels.ItemModel> AtribuirPrecoComplementosInternal(ItemPedidoModels.ItemGrupoModel novoitem, ItemPedidoModels.ValorEstruturaParam param)
        {
            SequenceList32<ItemPedidoModels.ItemModel> lista = new SequenceList32<ItemPedidoModels.ItemModel>();

            if (novoitem.Complementos == null)
            {
                return lista;
            }

            ItemPedidoModels.ItemModel novo;
            PrecosItemModel preco;
            foreach (var item in novoitem.Complementos)
            {
                // The price is selected for the complement in the context of the parent item's
                // product detail code.
                var getPrecoRetorno = srvCalculoPreco.SelecionarPreco(item.Content, novoitem.Item.CodigoProdutoDetalhe);
                getPrecoRetorno.ThrowWhenFalse();
                preco = getPrecoRetorno.Model;

                novo = item.Content.Clone();

                novo.PrecoCusto = preco.PrecoCusto;
                // An existing unit price is kept only when it is set and ManterValorAtual is true.
                // Otherwise the promotional price wins over the regular sale price.
                if (novo.ValorUnitario == null || param.ManterValorAtual == false)
                {
                    novo.ValorUnitario = preco.PrecoVendaPromocional ?? preco.PrecoVenda;
                }
                // The clone is written back into the original entry, and that same entry is added
                // to the result, so novoitem.Complementos also sees the new prices.
                item.Content = novo;

                lista.Add(item);
            }

            return lista;
        }
    }
}
