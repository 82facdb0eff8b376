/*
 * Records stock movements (ESTOQUEMOVIMENTACAO rows of type E, S, D or C) for product details, and
 * lists and filters those movements for queries. Each posting method reads the current stock and
 * builds a movement with QTDINICIAL, a signed QTD and QTDFINAL = QTDINICIAL + QTD. It adds that
 * movement to the shared Db context, copies QTDFINAL into PRODUTODETALHE.ESTOQUEATUAL and marks
 * the product Modified. None of the posting methods call Db.SaveChanges, so the owner of Db
 * commits them. Sales and returns also cascade to recipe ingredients of insumo type, and the sale
 * methods report stock that falls below zero when configuration forbids it, without undoing the
 * movements.
 */
using Consumer.Services.Config;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.Estoque
{
    
    /// <summary>
    /// All queries and postings go through the inherited Db context, except the stock read and the
    /// purchase-value update, which open their own ConsumerContext on the same connection string.
    /// </summary>
    public class EstoqueService : ServiceContext
    {
        /// <summary>
        /// Chooses how ingredient stock is returned. When true, returns reverse the ingredient
        /// movements already recorded for the order item; when false, ingredient quantities are
        /// recomputed from the product's current recipe (ITENSDAFICHA). It starts as true and no
        /// member of this class assigns it.
        /// </summary>
        bool DevolverItensUsandoEstoqueMovimentacao = true;
        #region Construtores
        /// <summary>
        /// Both constructors hand their arguments to ServiceContext; passing an existing
        /// ConsumerContext lets the movements staged here join the caller's pending changes on that
        /// context.
        /// </summary>
        public EstoqueService(ILogger logger, string connectionString) : base(logger, connectionString) { }
        public EstoqueService(ILogger logger, ConsumerContext context) : base(logger, context) { }
        #endregion

        #region ProdutoDetalhe
        /// <summary>
        /// Reads the stock stored in the database through a fresh context, so changes staged on Db
        /// but not yet saved are not reflected. The code must match an existing row, since Find
        /// returns null otherwise and the property access then throws.
        /// </summary>
        public decimal RetornaEstoqueAtualProdutoDetalhe(int codigoProdutoDetalhe)
        {
            using (var ctx = new ConsumerContext(Db.Database.Connection.ConnectionString))
            {
                // A null ESTOQUEATUAL is read as zero stock.
                return ctx.PRODUTODETALHE.Find(codigoProdutoDetalhe).ESTOQUEATUAL ?? 0;
            }
        }
        #endregion

        #region ESTOQUEMOVIMENTACAO
        /// <summary>
        /// Base query for every other listing: soft-deleted movements (DATADELETE set) are
        /// excluded, and the result stays an IQueryable so callers can keep composing filters into
        /// the same SQL.
        /// </summary>
        public IQueryable<ESTOQUEMOVIMENTACAO> Listar()
        {
            return Db.ESTOQUEMOVIMENTACAO.Where(e => e.DATADELETE == null);
        }

        /// <summary>
        /// Filters through the navigation to the product detail, so the join is resolved in the
        /// database query.
        /// </summary>
        public IQueryable<ESTOQUEMOVIMENTACAO> ListarPorProdutoDetalhe(int codigoProdutoDetalhe)
        {
            return Listar().Where(e => e.PRODUTODETALHE.CODIGO == codigoProdutoDetalhe);
        }

        /// <summary>
        /// Matches every size or variant of a product by the detail's CODIGOPRODUTO rather than a
        /// single detail code.
        /// </summary>
        public IQueryable<ESTOQUEMOVIMENTACAO> ListarPorProduto(int codigoProduto)
        {
            return Listar().Where(e => e.PRODUTODETALHE.CODIGOPRODUTO == codigoProduto);
        }

        public ESTOQUEMOVIMENTACAO RetornaMovimentacaoPorCodigo(int codigo)
        {
            // AsNoTracking returns a detached entity, so editing the result does not change
            // anything on Db; the result is null when no active movement has that code.
            return Listar().AsNoTracking().Where(e => e.CODIGO == codigo).FirstOrDefault();
        }
        #endregion

        #region Métodos utilizados pelo cadastro no Back Office
        /// <summary>
        /// Posts a purchase or stock entry of type E. When atualizarCustoProduto is set, it also
        /// recomputes the product's cost as a weighted average of the existing stock and the new
        /// purchase. When atualizarCustoFichasComEsseInsumo is set, it then asks the product to
        /// refresh the costs of recipes that use it. Nothing is posted when the product's stock is
        /// not controlled.
        /// </summary>
        public void LancarEntrada(int codigoProdutoDetalhe,
            decimal qtd,
            decimal? valorCompra,
            string obs,
            int? codigoUsuario,
            bool atualizarCustoProduto = false,
            bool atualizarCustoFichasComEsseInsumo = false)
        {
            int divisorLancarEntrada = 1;

            var produtoDetalhe = Db.PRODUTODETALHE.Find(codigoProdutoDetalhe);
            // The product is refreshed before use, while the opening balance comes from
            // RetornaEstoqueAtualProdutoDetalhe's separate context.
            Db.RefreshEntity(produtoDetalhe);
            if (produtoDetalhe.ESTOQUECONTROLADO)
            {
                var estoqueAtual = RetornaEstoqueAtualProdutoDetalhe(codigoProdutoDetalhe);

                var em = Db.ESTOQUEMOVIMENTACAO.Create();
                em.CODIGOUSUARIO = codigoUsuario;
                em.CODIGOPRODUTODETALHE = codigoProdutoDetalhe;
                em.QTDINICIAL = estoqueAtual;
                // The sign of qtd is dropped, so an entry always increases stock: qtd -4 on a
                // stock of 10 still gives QTDFINAL 14.
                em.QTD = Math.Abs(qtd);
                em.QTDFINAL = estoqueAtual + Math.Abs(qtd);
                em.VALORCOMPRA = valorCompra;
                em.TIPO = "E";
                em.OBSERVACAO = obs;
                em.DATAINSERT = DateTime.Now;
                Db.ESTOQUEMOVIMENTACAO.Add(em);
                produtoDetalhe.ESTOQUEATUAL = em.QTDFINAL;

                // Weighted average example: stock 10 at cost 5.00 plus 5 units bought at 8.00
                // gives (10*5 + 5*8) / 15 = 6.00. When the prior stock is zero or negative, the
                // purchase value alone becomes the cost, and a final stock of zero or less leaves
                // the cost unchanged.
                if (atualizarCustoProduto)
                {
                    if (em.QTDFINAL > 0)
                    {
                        if (estoqueAtual > 0)
                        {
                            produtoDetalhe.PRECOCUSTO = (((estoqueAtual * produtoDetalhe.PRECOCUSTO) + (qtd * valorCompra)) / (em.QTDFINAL == 0 ? divisorLancarEntrada : em.QTDFINAL)).ToDecimalRound(2);
                        }
                        else
                        {
                            produtoDetalhe.PRECOCUSTO = valorCompra.ToDecimalRound(2);
                        }
                    }
                }

                // Marks the whole product as changed so both ESTOQUEATUAL and any new PRECOCUSTO
                // are written on save.
                Db.Entry(produtoDetalhe).State = System.Data.Entity.EntityState.Modified;


                // Runs after PRECOCUSTO is assigned, so the recipe update is invoked with the new
                // cost already on the entity.
                if (atualizarCustoFichasComEsseInsumo)
                    produtoDetalhe.AtualizarPrecoCustoFichasTecnicasDesseInsumo();
            }
        }
        /// <summary>
        /// Returns a whole order item to stock. The sold product gets a D movement of the item's
        /// absolute quantity. Its ingredients are then returned either from the item's movement
        /// history or from the recipe, depending on DevolverItensUsandoEstoqueMovimentacao. An
        /// unknown item code posts nothing.
        /// </summary>
        public void LancarDevolucao(int codigoItemPedido,
        string obs,
        int? codigoUsuario)
        {
            var itemPedido = Db.ITENSPEDIDO.Find(codigoItemPedido);
            if (itemPedido != null)
            {
                if (itemPedido.PRODUTODETALHE.ESTOQUECONTROLADO)
                {
                    // A null or zero item quantity skips the product movement; the ingredient step
                    // below still runs.
                    if (Math.Abs(itemPedido.QUANTIDADE ?? 0) > 0)
                    {
                        // Reload overwrites the tracked product with its stored values, so the
                        // opening balance is the saved stock and any unsaved change to this
                        // product on Db is discarded.
                        Db.Entry(itemPedido.PRODUTODETALHE).Reload();
                        var estoqueAtual = itemPedido.PRODUTODETALHE.ESTOQUEATUAL ?? 0;

                        var em = Db.ESTOQUEMOVIMENTACAO.Create();
                        em.CODIGOUSUARIO = codigoUsuario;
                        em.CODIGOPRODUTODETALHE = itemPedido.PRODUTODETALHE.CODIGO;
                        em.CODIGOITEMPEDIDO = itemPedido.CODIGO;
                        em.QTDINICIAL = estoqueAtual;
                        em.QTD = Math.Abs(itemPedido.QUANTIDADE ?? 0);
                        em.QTDFINAL = estoqueAtual + Math.Abs(itemPedido.QUANTIDADE ?? 0);
                        em.TIPO = "D";
                        em.OBSERVACAO = obs;
                        em.DATAINSERT = DateTime.Now;
                        Db.ESTOQUEMOVIMENTACAO.Add(em);
                        itemPedido.PRODUTODETALHE.ESTOQUEATUAL = em.QTDFINAL;

                        Db.Entry(itemPedido.PRODUTODETALHE).State = EntityState.Modified;
                    }
                }

                if (DevolverItensUsandoEstoqueMovimentacao)
                {
                    // Nets, per ingredient product detail, the active S and D movements linked to
                    // this item. Sales are negative and returns positive, so the sum is what is
                    // still out of stock. Only insumo-type products are grouped, which keeps the
                    // sold product's own D movement from the step above out of the totals.
                    var movimentacaoAgrupadaProduto = itemPedido.ESTOQUEMOVIMENTACAO
                                                                .Where(x => (x.TIPO == "S" || x.TIPO == "D")
                                                                        && x.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Insumo
                                                                        && x.DATADELETE == null)
                                                                .GroupBy(x => new
                                                                {
                                                                    CodigoProdutoDetalhe = x.CODIGOPRODUTODETALHE,
                                                                    ProdutoDetalhe = x.PRODUTODETALHE
                                                                })
                                                                .Select(x => new
                                                                {
                                                                    x.Key.CodigoProdutoDetalhe,
                                                                    x.Key.ProdutoDetalhe,
                                                                    QtdDevolver = x.Sum(s => s.QTD)
                                                                }
                                                                ).ToList();


                    foreach (var item in movimentacaoAgrupadaProduto)
                    {
                        // A net of zero or more means the ingredient has already been fully
                        // returned, so nothing is posted. Example: S -3 and an earlier D +1 give
                        // -2, and a D of +2 is posted.
                        if (item.QtdDevolver < 0)
                        {
                            Db.Entry(item.ProdutoDetalhe).Reload();
                            var emInsumo = Db.ESTOQUEMOVIMENTACAO.Create();
                            emInsumo.CODIGOUSUARIO = codigoUsuario;
                            emInsumo.CODIGOPRODUTODETALHE = item.CodigoProdutoDetalhe;
                            emInsumo.CODIGOITEMPEDIDO = itemPedido.CODIGO;
                            emInsumo.QTDINICIAL = item.ProdutoDetalhe.ESTOQUEATUAL ?? 0;
                            // Flips the negative net into a positive return quantity, so the
                            // ingredient's QTDFINAL rises by that amount.
                            emInsumo.QTD = item.QtdDevolver * -1;
                            emInsumo.QTDFINAL = (item.ProdutoDetalhe.ESTOQUEATUAL ?? 0) + (emInsumo.QTD ?? 0);
                            emInsumo.TIPO = "D";
                            emInsumo.OBSERVACAO = obs;
                            emInsumo.DATAINSERT = DateTime.Now;
                            Db.ESTOQUEMOVIMENTACAO.Add(emInsumo);
                            item.ProdutoDetalhe.ESTOQUEATUAL = emInsumo.QTDFINAL;

                            Db.Entry(item.ProdutoDetalhe).State = EntityState.Modified;
                        }
                    }


                }
                else
                {
                    // Fallback path: ingredient quantities come from the current recipe rather
                    // than from what was actually deducted when the item was sold.
                    if (itemPedido.PRODUTODETALHE.ITENSDAFICHA.Count(i => i.PRODUTODETALHEITEM.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Insumo) > 0)
                    {
                        if (Math.Abs(itemPedido.QUANTIDADE ?? 0) > 0)
                        {
                            foreach (var itemFicha in itemPedido.PRODUTODETALHE.ITENSDAFICHA.Where(i => i.PRODUTODETALHEITEM.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Insumo))
                            {
                                if (itemFicha.PRODUTODETALHEITEM.ESTOQUECONTROLADO)
                                {
                                    Db.Entry(itemFicha.PRODUTODETALHEITEM).Reload();
                                    var estoqueAtual = itemFicha.PRODUTODETALHEITEM.ESTOQUEATUAL ?? 0;

                                    var emInsumo = Db.ESTOQUEMOVIMENTACAO.Create();
                                    emInsumo.CODIGOUSUARIO = codigoUsuario;
                                    emInsumo.CODIGOPRODUTODETALHE = itemFicha.PRODUTODETALHEITEM.CODIGO;
                                    emInsumo.CODIGOITEMPEDIDO = itemPedido.CODIGO;
                                    emInsumo.QTDINICIAL = estoqueAtual;
                                    // Per-ingredient return is the item's absolute quantity times
                                    // the recipe quantity; for example, 2 units with 0.15 per unit
                                    // return 0.30.
                                    emInsumo.QTD = Math.Abs(itemPedido.QUANTIDADE ?? 0) * itemFicha.QUANTIDADE;
                                    emInsumo.QTDFINAL = estoqueAtual + (Math.Abs(itemPedido.QUANTIDADE ?? 0) * itemFicha.QUANTIDADE);
                                    emInsumo.TIPO = "D";
                                    emInsumo.OBSERVACAO = obs;
                                    emInsumo.DATAINSERT = DateTime.Now;
                                    Db.ESTOQUEMOVIMENTACAO.Add(emInsumo);
                                    itemFicha.PRODUTODETALHEITEM.ESTOQUEATUAL = emInsumo.QTDFINAL;

                                    Db.Entry(itemFicha.PRODUTODETALHE).State = EntityState.Modified;
                                }
                            }
                        }
                    };
                }
            }
        }
        #endregion

        #region Métodos utilizados Back e Anywhere: Pedido, Veiculucao etc
        /// <summary>
        /// Applies an edit to an order item's quantity as a signed delta. A positive quantidade
        /// returns stock (TIPO D) and a negative one takes it out (TIPO S), first for the product
        /// and then for its insumo ingredients. A quantidade of zero posts nothing and returns an
        /// empty list. The returned list names every product or ingredient left below zero when the
        /// matching configuration flag forbids negative stock.
        /// </summary>
        public List<ItemSemEstoque> LancarSaidaOuDevolucaoEditarItem(ITENSPEDIDO itemPedido,
        decimal quantidade,
                                                                    string obs,
            int? codigoUsuario,
            bool excluirTodosInsumos)
        {
            var itenSemEstoque = new List<ItemSemEstoque>();

            // The configuration service shares Db, and the two flags are read once before any
            // posting.
            var configService = new ConfiguracaoService(null, Db);
            var permiteEstoqueNegativoInsumo = configService.RetornarConfiguracao<bool>(ParametrosEnum.PermiteEstoqueNegativoInsumos).Model;
            var permiteEstoqueNegativoProduto = configService.RetornarConfiguracao<bool>(ParametrosEnum.PermiteEstoqueNegativoProdutos).Model;

            if (itemPedido != null)
            {
                if (itemPedido.PRODUTODETALHE.ESTOQUECONTROLADO)
                {
                    if (Math.Abs(quantidade) > 0)
                    {
                        Db.Entry(itemPedido.PRODUTODETALHE).Reload();
                        var estoqueAtual = itemPedido.PRODUTODETALHE.ESTOQUEATUAL ?? 0;

                        var em = Db.ESTOQUEMOVIMENTACAO.Create();
                        em.CODIGOUSUARIO = codigoUsuario;
                        em.CODIGOPRODUTODETALHE = itemPedido.PRODUTODETALHE.CODIGO;
                        // A saved item has a positive key and is linked by foreign key. An item
                        // not yet inserted is linked through the navigation property instead, so
                        // Entity Framework relates the movement to it and fills in the key when
                        // both are saved.
                        if (itemPedido.CODIGO > 0)
                            em.CODIGOITEMPEDIDO = itemPedido.CODIGO;
                        else em.ITENSPEDIDO = itemPedido;

                        em.QTDINICIAL = estoqueAtual;
                        // Unlike LancarEntrada and LancarSaida, the sign of quantidade is kept, so
                        // it decides both the direction of the movement and its type.
                        em.QTD = quantidade;
                        em.QTDFINAL = (estoqueAtual + quantidade);
                        if(quantidade > 0)
                            em.TIPO = "D";
                        else
                            em.TIPO = "S";
                        em.OBSERVACAO = obs;
                        em.DATAINSERT = DateTime.Now;
                        Db.ESTOQUEMOVIMENTACAO.Add(em);
                        itemPedido.PRODUTODETALHE.ESTOQUEATUAL = em.QTDFINAL;

                        Db.Entry(itemPedido.PRODUTODETALHE).State = EntityState.Modified;

                        // The movement is still staged when stock goes negative; the item is only
                        // reported, and it is up to the caller to reject or accept the edit.
                        if (!permiteEstoqueNegativoProduto)
                        {
                            if (em.QTDFINAL < 0)
                            {
                                itenSemEstoque.Add(new ItemSemEstoque()
                                {
                                    CodigoProdutoDetalhe = itemPedido.PRODUTODETALHE.CODIGO,
                                    NomeProduto = itemPedido.NOMEPRODUTO,
                                    TipoProduto = itemPedido.PRODUTODETALHE.PRODUTOS.PRODUTOTIPO.DESCRICAO
                                });
                            }
                        }
                    }
                }

                // Returns ingredients proportionally from the item's recorded ingredient
                // movements. This path only runs for positive deltas; removals from the order
                // always go through the recipe branch below.
                if (DevolverItensUsandoEstoqueMovimentacao && quantidade > 0)
                {
                    decimal quantidadeOriginal = 0;
                    // The base for the proportion is quantidade plus the item's current
                    // QUANTIDADE; for example, quantidade 2 with QUANTIDADE 3 gives a base of 5.
                    quantidadeOriginal += quantidade + (itemPedido.QUANTIDADE ?? 0);
                    // Each ingredient's net S/D sum is scaled by quantidade / base. With a net of
                    // -1.5, base 5 and quantidade 2, QtdDevolver is -0.6 and +0.6 is returned;
                    // excluirTodosInsumos returns the whole -1.5 instead. This runs in memory over
                    // the loaded collection, so a base of zero throws DivideByZeroException unless
                    // excluirTodosInsumos is set.
                    var movimentacaoAgrupadaProduto = itemPedido.ESTOQUEMOVIMENTACAO.Where(x => (x.TIPO == "S" || x.TIPO == "D")
                                                                        && x.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Insumo
                                                                        && x.DATADELETE == null)
                                                                        .GroupBy(x => new
                                                                        {
                                                                            CodigoProdutoDetalhe = x.CODIGOPRODUTODETALHE,
                                                                            ProdutoDetalhe = x.PRODUTODETALHE
                                                                        })
                                                                        .Select(x => new
                                                                        {
                                                                            x.Key.CodigoProdutoDetalhe,
                                                                            x.Key.ProdutoDetalhe,
                                                                            QtdDevolver = excluirTodosInsumos ? x.Sum(s => s.QTD) ?? 0 : (((x.Sum(s => s.QTD) ?? 0) / quantidadeOriginal) * quantidade)
                                                                        }
                                                                ).ToList();

                    foreach (var item in movimentacaoAgrupadaProduto)
                    {
                        // Only a negative scaled net, meaning ingredient still outstanding,
                        // produces a return movement; the movement carries its opposite.
                        if (item.QtdDevolver < 0)
                        {
                            Db.Entry(item.ProdutoDetalhe).Reload();
                            var emInsumo = Db.ESTOQUEMOVIMENTACAO.Create();
                            emInsumo.CODIGOUSUARIO = codigoUsuario;
                            emInsumo.CODIGOPRODUTODETALHE = item.CodigoProdutoDetalhe;
                            if (itemPedido.CODIGO > 0)
                                emInsumo.CODIGOITEMPEDIDO = itemPedido.CODIGO;
                            else emInsumo.ITENSPEDIDO = itemPedido;
                            emInsumo.QTDINICIAL = item.ProdutoDetalhe.ESTOQUEATUAL ?? 0;
                            emInsumo.QTD = item.QtdDevolver * -1;
                            emInsumo.QTDFINAL = (item.ProdutoDetalhe.ESTOQUEATUAL ?? 0) + (emInsumo.QTD ?? 0);
                            emInsumo.TIPO = "D";
                            emInsumo.OBSERVACAO = obs;
                            emInsumo.DATAINSERT = DateTime.Now;
                            Db.ESTOQUEMOVIMENTACAO.Add(emInsumo);
                            item.ProdutoDetalhe.ESTOQUEATUAL = emInsumo.QTDFINAL;

                            Db.Entry(item.ProdutoDetalhe).State = EntityState.Modified;
                        }
                    }
                }

                // Recipe branch: used for every removal (negative quantidade), and for returns too
                // when the flag is false. It is skipped when quantidade is zero.
                if (quantidade < 0 || !DevolverItensUsandoEstoqueMovimentacao)
                {
                    if (itemPedido.PRODUTODETALHE.ITENSDAFICHA.Count(i => i.PRODUTODETALHEITEM.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Insumo) > 0 && Math.Abs(quantidade) > 0)
                    {
                        foreach (var itemFicha in itemPedido.PRODUTODETALHE.ITENSDAFICHA.Where(i => i.PRODUTODETALHEITEM.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Insumo))
                        {
                            if (itemFicha.PRODUTODETALHEITEM.ESTOQUECONTROLADO)
                            {
                                Db.Entry(itemFicha.PRODUTODETALHEITEM).Reload();
                                var estoqueAtual = itemFicha.PRODUTODETALHEITEM.ESTOQUEATUAL ?? 0;

                                var emInsumo = Db.ESTOQUEMOVIMENTACAO.Create();
                                emInsumo.CODIGOUSUARIO = codigoUsuario;
                                emInsumo.CODIGOPRODUTODETALHE = itemFicha.PRODUTODETALHEITEM.CODIGO;
                                if (itemPedido.CODIGO > 0)
                                    emInsumo.CODIGOITEMPEDIDO = itemPedido.CODIGO;
                                else emInsumo.ITENSPEDIDO = itemPedido;
                                emInsumo.QTDINICIAL = estoqueAtual;
                                // Both QTD and QTDFINAL scale the signed delta by the recipe
                                // quantity: -3 units at 0.25 per unit move the ingredient by
                                // -0.75.
                                emInsumo.QTD = quantidade * itemFicha.QUANTIDADE;
                                emInsumo.QTDFINAL = estoqueAtual + (quantidade * itemFicha.QUANTIDADE);
                                if(quantidade > 0)
                                    emInsumo.TIPO = "D";
                                else
                                    emInsumo.TIPO = "S";
                                emInsumo.OBSERVACAO = obs;
                                emInsumo.DATAINSERT = DateTime.Now;
                                Db.ESTOQUEMOVIMENTACAO.Add(emInsumo);
                                itemFicha.PRODUTODETALHEITEM.ESTOQUEATUAL = emInsumo.QTDFINAL;

                                Db.Entry(itemFicha.PRODUTODETALHEITEM).State = EntityState.Modified;

                                // Ingredient shortfalls also record NomeProdutoOrigem, so the
                                // report shows which sold product consumed the ingredient.
                                if (!permiteEstoqueNegativoInsumo)
                                {
                                    if (emInsumo.QTDFINAL < 0)
                                    {
                                        itenSemEstoque.Add(new ItemSemEstoque()
                                        {
                                            CodigoProdutoDetalhe = itemFicha.PRODUTODETALHEITEM.CODIGO,
                                            NomeProduto = itemFicha.PRODUTODETALHEITEM.PRODUTOS.NOME,
                                            TipoProduto = itemFicha.PRODUTODETALHEITEM.PRODUTOS.PRODUTOTIPO.DESCRICAO,
                                            NomeProdutoOrigem = itemPedido.PRODUTODETALHE.NomeExtendido
                                        });
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // An empty list means no reported shortfall, not that anything was posted.
            return itenSemEstoque;
        }

        /// <summary>
        /// Posts the sale of an order item. The product gets an S movement of minus the item's
        /// absolute quantity. Each insumo ingredient of the recipe gets the same quantity times its
        /// recipe amount, except ingredients whose ITEMPEDIDOFICHA entry on this item has no
        /// DATAUPDATE yet. The list returned has the same meaning as in
        /// LancarSaidaOuDevolucaoEditarItem.
        /// </summary>
        public List<ItemSemEstoque> LancarSaida(ITENSPEDIDO itemPedido,
            PRODUTODETALHE produtoDetalhe,
            int? codigoUsuario, string obs = "")
        {
            var itenSemEstoque = new List<ItemSemEstoque>();

            var configService = new ConfiguracaoService(null, Db);
            var permiteEstoqueNegativoInsumo = configService.RetornarConfiguracao<bool>(ParametrosEnum.PermiteEstoqueNegativoInsumos).Model;
            var permiteEstoqueNegativoProduto = configService.RetornarConfiguracao<bool>(ParametrosEnum.PermiteEstoqueNegativoProdutos).Model;

            // Default description names the item and its order; a product type code of 3 inserts
            // the word "complemento".
            if (string.IsNullOrEmpty(obs))
                obs = $"Venda de{(produtoDetalhe.PRODUTOS.CODIGOPRODUTOTIPO == 3 ? " complemento " : " ")}{itemPedido.NOMEPRODUTO} do pedido {itemPedido.CODIGOPEDIDO}";
            
            if (produtoDetalhe.ESTOQUECONTROLADO)
            {
                if (Math.Abs(itemPedido.QUANTIDADE ?? 0) > 0)
                {
                    // The argument is swapped for the instance tracked by Db and then reloaded, so
                    // the balance is the stored stock and the change is made on the entity Db will
                    // save. The swap only happens for stock-controlled products, and the recipe
                    // below uses whichever instance the variable then holds.
                    produtoDetalhe = Db.PRODUTODETALHE.Find(produtoDetalhe.CODIGO);
                    Db.Entry(produtoDetalhe).Reload();
                    var estoqueAtual = produtoDetalhe.ESTOQUEATUAL ?? 0;

                    var em = Db.ESTOQUEMOVIMENTACAO.Create();
                    em.CODIGOUSUARIO = codigoUsuario;
                    em.CODIGOPRODUTODETALHE = produtoDetalhe.CODIGO;
                    if (itemPedido.CODIGO > 0)
                        em.CODIGOITEMPEDIDO = itemPedido.CODIGO;
                    else em.ITENSPEDIDO = itemPedido;

                    em.QTDINICIAL = estoqueAtual;
                    // Whatever the sign of QUANTIDADE, a sale always lowers stock: a quantity of
                    // -2 or 2 both post QTD -2.
                    em.QTD = -Math.Abs(itemPedido.QUANTIDADE ?? 0);
                    em.QTDFINAL = (estoqueAtual + -Math.Abs(itemPedido.QUANTIDADE ?? 0));
                    em.TIPO = "S";
                    em.OBSERVACAO = obs;
                    em.DATAINSERT = DateTime.Now;
                    Db.ESTOQUEMOVIMENTACAO.Add(em);
                    produtoDetalhe.ESTOQUEATUAL = em.QTDFINAL;

                    Db.Entry(produtoDetalhe).State = EntityState.Modified;

                    if (!permiteEstoqueNegativoProduto)
                    {
                        if (em.QTDFINAL < 0)
                        {
                            itenSemEstoque.Add(new ItemSemEstoque()
                            {
                                CodigoProdutoDetalhe = produtoDetalhe.CODIGO,
                                NomeProduto = itemPedido.NOMEPRODUTO,
                                TipoProduto = produtoDetalhe.PRODUTOS.PRODUTOTIPO.DESCRICAO
                            });
                        }
                    }
                }
            }

            // Collects "REMOVER <name>" notes for ingredients skipped below, to be appended to the
            // item's DETALHES.
            List<string> itemRemover = new List<string>();

            if (produtoDetalhe.ITENSDAFICHA.Count(i => i.PRODUTODETALHEITEM.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Insumo) > 0)
            {
                if (Math.Abs(itemPedido.QUANTIDADE ?? 0) > 0)
                {
                    foreach (var itemFicha in produtoDetalhe.ITENSDAFICHA.Where(i => i.PRODUTODETALHEITEM.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Insumo))
                    {
                        bool ingredienteEstaNaFicha = true;

                        //avalia todos os itens da ficha técnica, vendo se eles ainda estão presente
                        ITEMPEDIDOFICHA ficha = itemPedido.ITEMPEDIDOFICHA.FirstOrDefault(f => f.CODIGOPRODUTODETALHE == itemFicha.CODIGOPRODUTODETALHEITEM);
                        // An ingredient with no ITEMPEDIDOFICHA entry on this item is always
                        // deducted; one with an entry is deducted only when DATAUPDATE is already
                        // set.
                        if(ficha != null)
                        {
                            // The first time an entry without DATAUPDATE is met, it is stamped
                            // with the current time and the ingredient is skipped. A later call
                            // for the same item then finds DATAUPDATE set and deducts it.
                            if (!ficha.DATAUPDATE.HasValue)
                            {
                                ficha.DATAUPDATE = DateTime.Now;
                                itemRemover.Add("REMOVER " + ficha.PRODUTODETALHE.NomeExtendido);
                                ingredienteEstaNaFicha = false;
                            }
                        }

                        if (itemFicha.PRODUTODETALHEITEM.ESTOQUECONTROLADO && ingredienteEstaNaFicha)
                        {
                            // Replaces the navigation value with the instance tracked by Db before
                            // reloading, for the same reason as the product above.
                            itemFicha.PRODUTODETALHEITEM = Db.PRODUTODETALHE.Find(itemFicha.PRODUTODETALHEITEM.CODIGO);
                            Db.Entry(itemFicha.PRODUTODETALHEITEM).Reload();
                            var estoqueAtual = itemFicha.PRODUTODETALHEITEM.ESTOQUEATUAL ?? 0;

                            var emInsumo = Db.ESTOQUEMOVIMENTACAO.Create();
                            emInsumo.CODIGOUSUARIO = codigoUsuario;
                            emInsumo.CODIGOPRODUTODETALHE = itemFicha.PRODUTODETALHEITEM.CODIGO;
                            if (itemPedido.CODIGO > 0)
                                emInsumo.CODIGOITEMPEDIDO = itemPedido.CODIGO;
                            else emInsumo.ITENSPEDIDO = itemPedido;

                            emInsumo.QTDINICIAL = estoqueAtual;
                            // Example: QUANTIDADE 2 and a recipe amount of 0.25 post QTD -0.5 and
                            // lower the ingredient by 0.5.
                            emInsumo.QTD = -Math.Abs(itemPedido.QUANTIDADE ?? 0) * itemFicha.QUANTIDADE;
                            emInsumo.QTDFINAL = estoqueAtual + ((-Math.Abs(itemPedido.QUANTIDADE ?? 0)) * itemFicha.QUANTIDADE);
                            emInsumo.TIPO = "S";
                            emInsumo.OBSERVACAO = obs;
                            emInsumo.DATAINSERT = DateTime.Now;
                            Db.ESTOQUEMOVIMENTACAO.Add(emInsumo);
                            itemFicha.PRODUTODETALHEITEM.ESTOQUEATUAL = emInsumo.QTDFINAL;

                            Db.Entry(itemFicha.PRODUTODETALHEITEM).State = EntityState.Modified;

                            if (!permiteEstoqueNegativoInsumo)
                            {
                                if (emInsumo.QTDFINAL < 0)
                                {
                                    itenSemEstoque.Add(new ItemSemEstoque()
                                    {
                                        CodigoProdutoDetalhe = itemFicha.PRODUTODETALHEITEM.CODIGO,
                                        NomeProduto = itemFicha.PRODUTODETALHEITEM.PRODUTOS.NOME,
                                        TipoProduto = itemFicha.PRODUTODETALHEITEM.PRODUTOS.PRODUTOTIPO.DESCRICAO,
                                        NomeProdutoOrigem = produtoDetalhe.NomeExtendido
                                    });
                                }
                            }
                        }
                    }

                    // Notes are joined with "," and separated from existing text by ", ". DETALHES
                    // is read with .Length, so it is expected to be non-null when an ingredient is
                    // skipped.
                    if(itemRemover.Count > 0)
                    {
                        if (itemPedido.DETALHES.Length > 0)
                            itemPedido.DETALHES += ", ";

                        itemPedido.DETALHES += string.Join(",", itemRemover);
                    }
                }
            }

            return itenSemEstoque;
        }
        /// <summary>
        /// Posts a manual correction of type C with qtd kept signed, so it can raise or lower
        /// stock. It also adjusts the product's cost using valorCompra.
        /// </summary>
        public void LancarCorrecao(int codigoProdutoDetalhe,
        decimal qtd,
        decimal? valorCompra,
        string obs,
        int? codigoUsuario)
        {
            int divisorLancarEntrada = 1;

            var produtoDetalhe = Db.PRODUTODETALHE.Find(codigoProdutoDetalhe);
            if (produtoDetalhe.ESTOQUECONTROLADO)
            {
                // The balance comes from the separate-context read, while the cost test below
                // looks at the tracked product's ESTOQUEATUAL, which is not refreshed first.
                var estoqueAtual = RetornaEstoqueAtualProdutoDetalhe(codigoProdutoDetalhe);

                var em = Db.ESTOQUEMOVIMENTACAO.Create();
                em.CODIGOUSUARIO = codigoUsuario;
                em.CODIGOPRODUTODETALHE = codigoProdutoDetalhe;
                em.QTDINICIAL = estoqueAtual;
                em.QTD = qtd;
                em.VALORCOMPRA = valorCompra;
                em.QTDFINAL = estoqueAtual + qtd;
                em.TIPO = "C";
                em.OBSERVACAO = obs;
                em.DATAINSERT = DateTime.Now;
                Db.ESTOQUEMOVIMENTACAO.Add(em);
                // When the tracked stock is zero or below, the cost is reset to valorCompra
                // (possibly null) before averaging. A null stock compares as false here and keeps
                // the cost.
                if (produtoDetalhe.ESTOQUEATUAL <= 0)
                {
                    produtoDetalhe.PRECOCUSTO = valorCompra;
                }
                produtoDetalhe.ESTOQUEATUAL = em.QTDFINAL;
                // Only a positive valorCompra triggers averaging. Example: stock 4 at cost 10 plus
                // qtd 6 at 15 gives (40 + 90) / 10 = 13. A final stock of zero divides by 1
                // instead of zero.
                if (valorCompra.HasValue)
                {
                    if (valorCompra > 0)
                    {
                        produtoDetalhe.PRECOCUSTO = ((((produtoDetalhe.PRECOCUSTO * estoqueAtual) + (qtd * valorCompra))
                            / (em.QTDFINAL == 0 ? divisorLancarEntrada : em.QTDFINAL)).ToDecimalRound(2));
                    }
                }

                Db.Entry(produtoDetalhe).State = System.Data.Entity.EntityState.Modified;
            }
        }
        #endregion

        #region Métodos utilizados nas consultas
        /// <summary>
        /// Filters active movements by every argument that is supplied, ANDing the conditions. It
        /// returns a flat view sorted newest first.
        /// </summary>
        public List<EstoqueMovimentacao_CustomView> PesquisarPorPeriodo(DateTime? dataInicial = null,
            DateTime? dataFinal = null,
            string tipoOperacao = null,
            int? codigoTipo = null,
            int? codigoEtiqueta = null,
            int? codigoProduto = null,
            int? codigoProdutoDetalhe = null)
        {
            var listagem = Listar();
            if (dataInicial.HasValue)
            {
                // Both bounds pass through DayStart and DayEnd and are compared inclusively with
                // >= and <=.
                dataInicial = dataInicial.Value.DayStart();
                listagem = listagem.Where(d => d.DATAINSERT >= dataInicial);
            }
            if (dataFinal.HasValue)
            {
                dataFinal = dataFinal.Value.DayEnd();
                listagem = listagem.Where(d => d.DATAINSERT <= dataFinal);
            }
            if (codigoTipo.HasValue)
            {
                listagem = listagem.Where(d => d.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == codigoTipo);
            }
            if (codigoEtiqueta.HasValue)
            {
                listagem = listagem.Where(d => d.PRODUTODETALHE.PRODUTOS.CODIGOETIQUETA == codigoEtiqueta);
            }
            if (codigoProduto.HasValue)
            {
                listagem = listagem.Where(d => d.PRODUTODETALHE.PRODUTOS.CODIGO == codigoProduto);
            }
            if (codigoProdutoDetalhe.HasValue)
            {
                listagem = listagem.Where(d => d.PRODUTODETALHE.CODIGO == codigoProdutoDetalhe);
            }
            // tipoOperacao is compared to the one-letter TIPO codes written by this class (E, S,
            // D, C).
            if (!string.IsNullOrEmpty(tipoOperacao))
            {
                listagem = listagem.Where(d => d.TIPO == tipoOperacao);
            }

            // The projection runs in the database; the sort by date happens in memory after the
            // first ToList. ValorCustoUnitario is the product's cost at query time, not the cost
            // when the movement was made.
            var listagemFormatada = listagem.Select(e => new EstoqueMovimentacao_CustomView()
            {
                Codigo = e.CODIGO,
                CategoriaProduto = e.PRODUTODETALHE.PRODUTOS.ETIQUETAS.DESCRICAO,
                CodigoPedido = e.ITENSPEDIDO.CODIGOPEDIDO,
                CodigoProduto = e.PRODUTODETALHE.CODIGOPRODUTO,
                CodigoProdutoDetalhe = e.PRODUTODETALHE.CODIGO,
                CodigoUsuario = e.CODIGOUSUARIO,
                DataHoraOperacao = e.DATAINSERT,
                EstoqueInicial = e.QTDINICIAL,
                EstoqueFinal = e.QTDFINAL,
                NomeProduto = (e.PRODUTODETALHE.PRODUTOTAMANHO != null) ? e.PRODUTODETALHE.PRODUTOS.NOME + " " + e.PRODUTODETALHE.PRODUTOTAMANHO.DESCRICAO : e.PRODUTODETALHE.PRODUTOS.NOME,
                NomeUsuario = ( e.USUARIOS != null ) ? e.USUARIOS.CONTATOS.NOME : "",
                QtdMovimentacao = e.QTD,
                TipoOperacaoSigla = e.TIPO,
                TipoProduto = e.PRODUTODETALHE.PRODUTOS.PRODUTOTIPO.DESCRICAO,
                UnidadeMedida = e.PRODUTODETALHE.PRODUTOS.UNIDADECOMERCIALIZACAO1.SIGLA,
                Observacao = e.OBSERVACAO,
                ValorCustoUnitario = e.PRODUTODETALHE.PRECOCUSTO,
                ValorCompra = e.VALORCOMPRA
            }).ToList().OrderByDescending(m => m.DataHoraOperacao).ToList();


            return listagemFormatada;

        }

        #endregion

        /// <summary>
        /// Changes only the stored purchase value of one movement, through its own context that is
        /// saved at once and independently of anything pending on Db. Stock and product cost are
        /// not recomputed.
        /// </summary>
        public bool AlteraValorCompra(AlteraValorCompraModel movEstoqueAlterada)
        {
            using (var ctx = new ConsumerContext(Db.Database.Connection.ConnectionString))
            {
                var itemMovimentacao = ctx.ESTOQUEMOVIMENTACAO
                    .FirstOrDefault(m => m.CODIGO == movEstoqueAlterada.Codigo);

                if (itemMovimentacao != null)
                {
                    itemMovimentacao.VALORCOMPRA = movEstoqueAlterada.ValorCustoNovo;
                    ctx.SaveChanges();

                    // The old value in the log comes from the request model, not from what was
                    // stored before the change.
                    Logger?.Write(CommonObjects.EntryStatus.Info, nameof(EstoqueService), $"Alteracao de valor de compra - Prod.Det.: {itemMovimentacao.CODIGOPRODUTODETALHE} - Mov.: {itemMovimentacao.CODIGO} - Vl. Ant.: {movEstoqueAlterada.ValorCustoAntigo} - Vl.Novo: {itemMovimentacao.VALORCOMPRA} - User: {movEstoqueAlterada.CodigoUsuario}", null, movEstoqueAlterada.CodigoUsuario.ToString());

                    return true;
                }
            }

            // False means no movement with that code exists, including soft-deleted ones, since
            // this lookup does not filter on DATADELETE.
            return false;
        }
    }
}
