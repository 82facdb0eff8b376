/*
 * Adds a group of order items to an order inside one database transaction. The first entry of the
 * list is the main item, and the rest are its flavor parts, fractional parts and components. The
 * method decides how many separate copies to insert. For each copy it walks the list, building
 * fresh ITENSPEDIDO rows, classifying and naming them, splitting off rounding rows, applying
 * promotions and campaign point redemptions, and inserting the ADICIONAL children under each row.
 * Every inserted row is passed to estSrv.LancarSaida for stock, and any shortage it reports makes
 * the whole transaction roll back instead of commit.
 */
using CALVONO.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using CALVONO.Consumer.Data.Entities;
using Consumer.Services.Estoque;
using Consumer.CommonObjects.Responses;
using System.Data.Entity;
using System.Configuration;
using System.Data.Entity.Core.Objects;
using System.Numerics;
using Consumer.CommonObjects;
using Consumer.Resources.Services;

namespace Consumer.Services.Pedido
{
    public partial class PedidoService : ServiceContext
    {        
        /// <summary>
        /// The list must not be empty, because its first entry is dereferenced right away; child
        /// entries are expected to come after the entry that heads them, since each child is
        /// attached to the most recent composition head built in the current pass.
        /// </summary>
        private SingleResponse<List<ItemSemEstoque>> AdicionarItemPedidoInternal(List<ITENSPEDIDO> itensPedidoAdd, decimal quantidade, int codigoPedido, int? codigoColaborador, bool agruparItens, int? codigoUsuario, PEDIDOS pedido = null, bool skipPromocao = false, bool manterQuantidadeComplementos = false, CAMPANHACONTATO campanhaContato = null)
        {
            // The model collects the items reported without stock, and Success stays false unless
            // the loop finishes with that list empty.
            SingleResponse<List<ItemSemEstoque>> retorno = new SingleResponse<List<ItemSemEstoque>>();
            retorno.Model = new List<ItemSemEstoque>();
            retorno.Success = false;

            var itemEditAtual = itensPedidoAdd.FirstOrDefault();                       

            // Number of separate copies of the whole item set to insert; with 1, the requested
            // quantity stays folded into each row's QUANTIDADE instead.
            int editQuantidade = 1;
            
            var promocaoItem = skipPromocao ? null : RetornaPromocaoAtivaItemPedido(itemEditAtual.PRODUTODETALHE, itemEditAtual.CODIGOPEDIDOORIGEM);

            // True when some item has an ADICIONAL child whose quantity is larger than the item's
            // own, as happens when a quantity of several units was built with the complements
            // multiplied along.
            var itensPedidoTerceiro = itensPedidoAdd.Any(i => i.ITENSPEDIDOFILHOS.Count(f => f.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == PRODUTOTIPO.ADICIONAL && f.QUANTIDADE > i.QUANTIDADE) > 0);
            //regra de promoção para item gratis
            if (itemEditAtual.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == PRODUTOTIPO.SABOR)
            {
                // A SABOR main item with quantity 0 acts as a container for flavor parts, so the
                // free-item promotion is kept only if it applies to the parts that do carry a
                // quantity.
                if(itemEditAtual.QUANTIDADE == 0)
                {
                    var produtos = itensPedidoAdd.Where(i => i.QUANTIDADE > 0 && i.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == PRODUTOTIPO.SABOR).ToList().Select(i => i.PRODUTODETALHE);
                    if (!VerificaAplicabilidadePromocaoItemGratisItemPedidoFracionado(produtos))
                    {
                        promocaoItem = null;
                    }                
                }
            }

            // Copies are split out when the caller does not group and the product is not sold by
            // weight or volume, when a unit product over 1 has multiplied complements, when the
            // main item is fractional, or when a promotion applies. Example: quantidade 3,
            // agruparItens false, a unit product: three passes, each inserting the set once.
            if (!(agruparItens || itemEditAtual.PRODUTODETALHE.PRODUTOS.PorKgOuLt) ||
                (!itemEditAtual.PRODUTODETALHE.PRODUTOS.PorKgOuLt && quantidade > 1 && itensPedidoTerceiro) ||
                itemEditAtual.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == PRODUTOTIPO.ITEMFRACIONADO ||
                promocaoItem != null)
            {
                // A quantity below 1 still yields one pass.
                editQuantidade = Math.Max(quantidade.ToInt32(), 1);
            }

            using (var transaction = Db.Database.BeginTransaction())
                try
                {
                    // This guarantees that the (decimal) cast of VALORUNITARIO in the rounding
                    // step below cannot fail on null.
                    if (itensPedidoAdd.Any(i => !i.VALORUNITARIO.HasValue))
                    {
                        throw new Exception(PedidoServiceRes.EncontradoItemSemValorDefinido);
                    }

                    // Every flavor part hanging directly from a zero-quantity SABOR container must
                    // share the container's size, otherwise the whole call fails before anything
                    // is written.
                    if (itemEditAtual.QUANTIDADE == 0 && itemEditAtual.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == PRODUTOTIPO.SABOR)
                    {
                        if (itensPedidoAdd.Where(i => i.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == PRODUTOTIPO.SABOR && i.ITEMPEDIDOPAI == itemEditAtual).Any(i => i.PRODUTODETALHE.CODIGOPRODUTOTAMANHO != itemEditAtual.PRODUTODETALHE.CODIGOPRODUTOTAMANHO))
                        {
                            throw new Exception(PedidoServiceRes.PartesComTamanhosInconsistentes);
                        }
                    }

                    // With change detection off, SaveChanges does not notice property edits on
                    // tracked entities; this is why the campaign contact is explicitly marked
                    // Modified further down. The finally block restores both settings.
                    Db.Configuration.AutoDetectChangesEnabled = false;
                    Db.Configuration.ValidateOnSaveEnabled = false;

                    // Holds the row that later children in the list are attached to, for the
                    // current pass.
                    ITENSPEDIDO itemEditComposicaoInt = new ITENSPEDIDO();

                    for (int editCount = 1; editCount <= editQuantidade; editCount++)
                    {
                        // Position of the input item within the list, restarting at 1 each pass;
                        // it lets the first input item receive the CODIGO of its new row.
                        int posicaoItem = 1;
                        int fatorMultiplicador = 1;
                        // Reset so that each copy gets its own head and children of one copy never
                        // point at another copy's row.
                        itemEditComposicaoInt = new ITENSPEDIDO();

                        foreach (var itemPedido in itensPedidoAdd)
                        {
                            fatorMultiplicador = 1;
                            // Children of a fractional parent that are unit products with several
                            // units and their own ADICIONAL children are expanded into several
                            // rows per pass. Example: QUANTIDADE 4, editQuantidade 2 gives factor
                            // 2, so two rows per pass. A result of 0 leaves the inner loop without
                            // any iteration.
                            if (itemPedido.ITEMPEDIDOPAI != null &&
                                itemPedido.ITEMPEDIDOPAI.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == PRODUTOTIPO.ITEMFRACIONADO)
                            {
                                var isProdutoComposto = itemPedido.ITENSPEDIDOFILHOS.Count(f => f.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == PRODUTOTIPO.ADICIONAL) > 0;
                                if (!itemPedido.PRODUTODETALHE.PRODUTOS.PorKgOuLt &&
                                    itemPedido.QUANTIDADE > 1 &&
                                    isProdutoComposto)
                                    fatorMultiplicador = (itemPedido.QUANTIDADE.ToInt32() / editQuantidade).ToInt32();
                                else
                                    fatorMultiplicador = 1;
                            }

                            for (int fatorControle = 0; fatorControle < fatorMultiplicador; fatorControle++)
                            {
                                // A new entity is built instead of reusing the input one, so that
                                // every pass and factor iteration inserts its own row.
                                ITENSPEDIDO itemEditInt = new ITENSPEDIDO();
                                itemEditInt.OpcaoWizardSelecionada = itemPedido.OpcaoWizardSelecionada;
                                itemEditInt.CODIGOCOLABORADOR = codigoColaborador;
                                itemEditInt.CODIGOPEDIDOORIGEM = itemPedido.CODIGOPEDIDOORIGEM;
                                itemEditInt.CODIGOPAI = itemPedido.CODIGOPAI;

                                // Technical-sheet entries are copied into new objects so that each
                                // inserted row owns its own set.
                                foreach (var itemFicha in itemPedido.ITEMPEDIDOFICHA)
                                {
                                    itemEditInt.ITEMPEDIDOFICHA.Add(new ITEMPEDIDOFICHA
                                    {
                                        CODIGOCOLABORADOR = itemFicha.CODIGOCOLABORADOR,
                                        CODIGOPRODUTODETALHE = itemFicha.CODIGOPRODUTODETALHE,
                                        DATAINSERT = itemFicha.DATAINSERT
                                    });
                                }

                                // A saved order is linked by key; otherwise the in-memory order
                                // entity is attached so that EF inserts it together with the row.
                                if (codigoPedido > 0)
                                    itemEditInt.CODIGOPEDIDO = codigoPedido;
                                else
                                    itemEditInt.PEDIDOS = pedido;

                                // Same key-or-navigation choice for the product detail, for
                                // details that are not yet saved.
                                if (itemPedido.PRODUTODETALHE.CODIGO > 0)
                                    itemEditInt.CODIGOPRODUTODETALHE = itemPedido.PRODUTODETALHE.CODIGO;
                                else
                                    itemEditInt.PRODUTODETALHE = itemPedido.PRODUTODETALHE;

                                // Top-level items get no parent; any child is attached to the head
                                // built earlier in this pass, not to the parent object it had on
                                // input.
                                itemEditInt.ITEMPEDIDOPAI = itemPedido.ITEMPEDIDOPAI != null ? itemEditComposicaoInt : null;
                                itemEditInt.DATAHORACADASTRO = DateTime.Now;
                                itemEditInt.IMPRESSO = "N";
                                itemEditInt.JUNCAOMESA = "N";
                                // Drops one trailing comma, puts a space after each comma, trims,
                                // then collapses repeated spaces. Example: "sem cebola,sem
                                // tomate," becomes "sem cebola, sem tomate". A null or empty value
                                // is stored as an empty string.
                                itemEditInt.DETALHES = !string.IsNullOrEmpty(itemPedido.DETALHES) ? Helper.RemoveDuplicateSpaces((itemPedido.DETALHES.Last() == ',' ? itemPedido.DETALHES.Remove(itemPedido.DETALHES.LastIndexOf(',')) : itemPedido.DETALHES).Replace(",", ", ").Trim()) : string.Empty;

                                // When split into copies, each row gets its share of the total,
                                // e.g. QUANTIDADE 3 with quantidade 3 gives 1 per copy. Expanded
                                // fractional children also divide by the factor, e.g. 4 / 2 / 2 =
                                // 1.
                                itemEditInt.QUANTIDADE = itemPedido.ITEMPEDIDOPAI == null || (itemPedido.ITEMPEDIDOPAI.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO != PRODUTOTIPO.ITEMFRACIONADO || fatorMultiplicador <= 1) ? editQuantidade > 1 ? itemPedido.QUANTIDADE / quantidade : itemPedido.QUANTIDADE : itemPedido.QUANTIDADE / fatorMultiplicador / quantidade;

                                itemEditInt.VALORUNITARIO = itemPedido.VALORUNITARIO;

                                // Maps the product type, together with the main item's type, onto
                                // the order-item type used by the naming, rounding, promotion and
                                // complement rules below.
                                switch (itemPedido.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO)
                                {
                                    case PRODUTOTIPO.ITEMNORMAL:
                                        itemEditInt.CODIGOITEMPEDIDOTIPO = itemEditAtual.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == PRODUTOTIPO.ITEMFRACIONADO ? (int)ITENSPEDIDOTIPO.ITEMFRACIONADO : (int)ITENSPEDIDOTIPO.ITEM;
                                        break;
                                    case PRODUTOTIPO.ITEMFRACIONADO:
                                        // A fractional product with a zero quantity is recorded as
                                        // a fractional add-on, not as a fractional item.
                                        itemEditInt.CODIGOITEMPEDIDOTIPO = (itemEditInt.QUANTIDADE == 0) ? (int)ITENSPEDIDOTIPO.ADICIONALFRACIONADO : (int)ITENSPEDIDOTIPO.ITEMFRACIONADO;
                                        break;
                                    case PRODUTOTIPO.SABOR:
                                        if (itemEditAtual.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO != PRODUTOTIPO.ITEMFRACIONADO)
                                        {
                                            // A flavor under a parent with less than one unit is a
                                            // fractional share of that parent; a flavor that is
                                            // standalone, or under a whole parent, stays a plain
                                            // SABOR.
                                            if (itemEditInt.QUANTIDADE == 0)
                                                itemEditInt.CODIGOITEMPEDIDOTIPO = (int)ITENSPEDIDOTIPO.COMPLEMENTOZERO;
                                            else if (itemEditInt.ITEMPEDIDOPAI == null || itemEditInt.ITEMPEDIDOPAI.QUANTIDADE >= 1)
                                                itemEditInt.CODIGOITEMPEDIDOTIPO = (int)ITENSPEDIDOTIPO.SABOR;
                                            else
                                                itemEditInt.CODIGOITEMPEDIDOTIPO = (int)ITENSPEDIDOTIPO.COMPLEMENTOITEMFRACIONADO;
                                        }
                                        else
                                            itemEditInt.CODIGOITEMPEDIDOTIPO = (int)ITENSPEDIDOTIPO.ITEMFRACIONADO;
                                        break;
                                    // Any other product type, ADICIONAL included, is rejected as a
                                    // list entry; ADICIONAL products are only inserted as children
                                    // further down.
                                    default:
                                        throw new Exception(PedidoServiceRes.TipoProdutoNaoReconhecido);
                                }

                                itemEditInt.CODIGOPRODUTODETALHE = itemPedido.PRODUTODETALHE.CODIGO;

                                if (itemEditInt.QUANTIDADE > 0)
                                {
                                    // When several flavors share one item, each fractional part is
                                    // prefixed "1/N", where N counts the flavor entries that have
                                    // a parent. Example: two halves give "1/2 " plus the name, and
                                    // a name that already holds "1/" is left unchanged.
                                    if (itensPedidoAdd.Count(ip => ip.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == PRODUTOTIPO.SABOR) > 1 && itemEditInt.CODIGOITEMPEDIDOTIPO == (int)ITENSPEDIDOTIPO.COMPLEMENTOITEMFRACIONADO)
                                    {
                                        itemEditInt.NOMEPRODUTO = itemPedido.NOMEPRODUTO;
                                        if (string.IsNullOrEmpty(itemEditInt.NOMEPRODUTO))
                                            itemEditInt.NOMEPRODUTO = itemPedido.PRODUTODETALHE.PRODUTOS.NOME;

                                        if (!itemEditInt.NOMEPRODUTO.Contains("1/"))
                                            itemEditInt.NOMEPRODUTO = "1/" + itensPedidoAdd.Count(ip => ip.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == PRODUTOTIPO.SABOR && (ip.ITEMPEDIDOPAI != null)) + " " + itemEditInt.NOMEPRODUTO;
                                    }
                                    else
                                        itemEditInt.NOMEPRODUTO = itemPedido.PRODUTODETALHE.NomeExtendido;

                                    // A missing cost price is stored as 0.
                                    itemEditInt.PRECOCUSTO = itemPedido.PRODUTODETALHE.PRECOCUSTO.GetValueOrDefault();

                                    // The first top-level row with a quantity becomes the head for
                                    // later children, unless a head was already set in this pass.
                                    if (itemPedido.ITEMPEDIDOPAI == null && itemEditComposicaoInt.CODIGOPRODUTODETALHE == null)
                                        itemEditComposicaoInt = itemEditInt;
                                }
                                else
                                {
                                    if (itemPedido.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == PRODUTOTIPO.SABOR)
                                    {
                                        // A zero-quantity flavor container is named from its
                                        // custom type and size, with " - N Sabores" appended when
                                        // it has more than one flavor child that is not deleted.
                                        itemEditInt.NOMEPRODUTO = $"{itemPedido.PRODUTODETALHE.PRODUTOS.TipoProdutoPersonalizado} {itemPedido.PRODUTODETALHE.PRODUTOTAMANHO.DESCRICAO}";

                                        int qtdeAdicionaisSabor = itemPedido.ITENSPEDIDOFILHOS.Count(a => a.DATADELETE == null && (a.ITEMPEDIDOPAI != null) && a.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == PRODUTOTIPO.SABOR);

                                        if (qtdeAdicionaisSabor > 1)
                                            itemEditInt.NOMEPRODUTO += $" - {qtdeAdicionaisSabor.ToString()} Sabores";
                                    }
                                    else
                                        itemEditInt.NOMEPRODUTO = itemPedido.PRODUTODETALHE.PRODUTOS.NOME;

                                    // Zero-quantity rows always become the head for the children
                                    // that follow.
                                    itemEditComposicaoInt = itemEditInt;
                                }

                                ITENSPEDIDO itemArredondamento = null;

                                // When a fractional row's unit price has more than two decimals,
                                // one unit is split into its own row that takes up the rounding
                                // difference. Example: 3.333 × 3: the total rounds to 10.00, the
                                // row becomes 2 × 3.33 and the extra row 1 × 3.34. decimal.Round
                                // uses banker's rounding by default.
                                if (itemEditInt.CODIGOITEMPEDIDOTIPO == (int)ITENSPEDIDOTIPO.ITEMFRACIONADO)
                                {
                                    if (itemEditInt.QUANTIDADE > 1)
                                    {
                                        var valorUnitItem = (decimal)itemEditInt.VALORUNITARIO;
                                        var ValorUnitItemArredondar = decimal.Round(valorUnitItem, 2);
                                        var ValorTotalItemArredondar = decimal.Round(valorUnitItem * (decimal)itemEditInt.QUANTIDADE, 2);
                                        if ((valorUnitItem - ValorUnitItemArredondar) != decimal.Zero)
                                        {
                                            itemEditInt.QUANTIDADE = itemEditInt.QUANTIDADE - 1;
                                            itemEditInt.VALORUNITARIO = ValorUnitItemArredondar;
                                            var valorItemArredondamento = ValorTotalItemArredondar - (((decimal)itemEditInt.QUANTIDADE) * ((decimal)itemEditInt.VALORUNITARIO));
                                            itemArredondamento = DuplicarItemDeArredondamento(itemEditInt);
                                            itemArredondamento.QUANTIDADE = 1;
                                            itemArredondamento.VALORUNITARIO = valorItemArredondamento;
                                        }
                                    }
                                }

                                decimal campanhaContatoSaldoContaEsperado = default(decimal);
                                string campanhaContatoNomeItemPedidoAddSufixo = " (ganhou)";
                                // Checked on every row this call inserts: the final balance of the
                                // newest non-deleted statement entry must equal the contact's
                                // current balance. With no entries, the expected balance stays 0
                                // and the check is skipped.
                                if (campanhaContato != null)
                                {
                                    var extratoCampanhaParaValidarSaldoContaEsperado = Db.CAMPANHAEXTRATO.Where(w => w.CODIGOCAMPANHACONTATO == campanhaContato.CODIGO && !w.DATADELETE.HasValue).OrderBy(o => o.CODIGO).ToList();
                                    if (extratoCampanhaParaValidarSaldoContaEsperado.Count > 0)
                                    {
                                        campanhaContatoSaldoContaEsperado = extratoCampanhaParaValidarSaldoContaEsperado.LastOrDefault().SALDOAFINAL;
                                        if(campanhaContatoSaldoContaEsperado != campanhaContato.SALDOATUAL)
                                        {
                                            throw new Exception(PedidoServiceRes.SaldoInconsistenteParaResgateDoPremio);
                                        }
                                    }
                                    // A redeemed prize is charged the nominal 0.01 and marked in
                                    // its name with the suffix.
                                    itemEditInt.VALORUNITARIO = 0.01m;
                                    itemEditInt.NOMEPRODUTO += campanhaContatoNomeItemPedidoAddSufixo;
                                }

                                if (itemPedido.OpcaoWizardSelecionada.HasValue)
                                    itemEditInt.ITEMPEDIDOWIZARDOPCAO = new ITEMPEDIDOWIZARDOPCAO { CODIGOWIZARDOPCAO = itemPedido.OpcaoWizardSelecionada.Value };

                                // Saving after each row makes the generated CODIGO available for
                                // the first-item write-back, the statement entry and the
                                // complements' CODIGOPAI.
                                Db.ITENSPEDIDO.Add(itemEditInt);
                                retorno.Model.AddRange(estSrv.LancarSaida(itemEditInt, itemPedido.PRODUTODETALHE, codigoUsuario));                                
                                Db.SaveChanges();

                                // Runs once per pass, so after the loop the first input item holds
                                // the code of the row inserted in the last pass.
                                if (posicaoItem == 1)
                                    itemEditAtual.CODIGO = itemEditInt.CODIGO;

                                if (!skipPromocao)
                                {
                                    // The promotion is looked up again for non-fractional rows
                                    // whose product differs from the current promotion's, or for
                                    // fractional flavor parts when none is held. The result
                                    // carries over to the following rows.
                                    if (itemEditInt.CODIGOITEMPEDIDOTIPO != (int)ITENSPEDIDOTIPO.ITEMFRACIONADO && ((promocaoItem == null && itemEditInt.CODIGOITEMPEDIDOTIPO == (int)ITENSPEDIDOTIPO.COMPLEMENTOITEMFRACIONADO) || promocaoItem?.PRODUTODETALHE?.CODIGO != itemEditInt.CODIGOPRODUTODETALHE))
                                        promocaoItem = RetornaPromocaoAtivaItemPedido(itemPedido.PRODUTODETALHE, itemPedido.CODIGOPEDIDOORIGEM);

                                    if (promocaoItem != null)         
                                        VerificarAplicarPromocaoItemPedido(codigoPedido, itemEditInt, itemPedido.PRODUTODETALHE, promocaoItem);
                                }

                                if (campanhaContato != null)
                                {
                                    // Each redeemed row debits the campaign's PONTUACAOTROCA from
                                    // the expected balance. Example: balance 100 with a cost of 30
                                    // gives SALDOAFINAL 70.
                                    CAMPANHAEXTRATO extrato = new CAMPANHAEXTRATO();

                                    extrato.CODIGOCAMPANHACONTATO = campanhaContato.CODIGO;
                                    extrato.CODIGOITEMPEDIDO = itemEditInt.CODIGO;

                                    extrato.SALDOANTERIOR = campanhaContatoSaldoContaEsperado;
                                    extrato.VALORCREDITO = null;
                                    extrato.VALORDEBITO = campanhaContato.CAMPANHA.PONTUACAOTROCA;
                                    extrato.SALDOAFINAL = extrato.SALDOANTERIOR - extrato.VALORDEBITO.GetValueOrDefault();
                                    extrato.DATAINSERT = DateTime.Now;

                                    // The plural currency name is used when the debit is above 1,
                                    // and the text quotes the item name without the " (ganhou)"
                                    // suffix.
                                    string moedaOperacao = extrato.VALORDEBITO.GetValueOrDefault() > 1 ? campanhaContato.CAMPANHA.MOEDAPLURAL : campanhaContato.CAMPANHA.MOEDASINGULAR;
                                    extrato.OBSERVACAO = string.Format(PedidoServiceRes.TrocouPeloResgateDe, extrato.VALORDEBITO.GetValueOrDefault(), moedaOperacao, quantidade, itemEditInt.NOMEPRODUTO.Replace(campanhaContatoNomeItemPedidoAddSufixo, ""), codigoPedido);

                                    Db.CAMPANHAEXTRATO.Add(extrato);

                                    var campanhaContatoParaAtualizar = Db.CAMPANHACONTATO.FirstOrDefault(w => w.CODIGO == campanhaContato.CODIGO);
                                    campanhaContatoParaAtualizar.SALDOATUAL = extrato.SALDOAFINAL;
                                    campanhaContatoParaAtualizar.DATAUPDATE = DateTime.Now;

                                    // Needed because automatic change detection is off for this
                                    // context.
                                    Db.Entry(campanhaContatoParaAtualizar).State = EntityState.Modified;
                                    Db.SaveChanges();
                                }


                                // The rounding row is inserted after its main row and gets its own
                                // stock withdrawal.
                                if (itemArredondamento != null)
                                {
                                    Db.ITENSPEDIDO.Add(itemArredondamento);
                                    retorno.Model.AddRange(estSrv.LancarSaida(itemArredondamento, itemPedido.PRODUTODETALHE, codigoUsuario));
                                    Db.SaveChanges();
                                }

                                if (itemPedido.ITENSPEDIDOFILHOS != null)
                                {
                                    // Each ADICIONAL child of the input item becomes a new row
                                    // under the row just saved; other child types are not copied
                                    // here.
                                    if (itemPedido.ITENSPEDIDOFILHOS.Count(ip => ip.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == PRODUTOTIPO.ADICIONAL) > 0)
                                    {
                                        var complementosFichaTecnica = itemPedido.ITENSPEDIDOFILHOS.Where(ip => ip.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == PRODUTOTIPO.ADICIONAL).ToList();

                                        foreach (ITENSPEDIDO complementoFichaTecnica in complementosFichaTecnica)
                                        {
                                            ITENSPEDIDO editComplemento = new ITENSPEDIDO();
                                            editComplemento.CODIGOCOLABORADOR = codigoColaborador;

                                            if (codigoPedido > 0)
                                                editComplemento.CODIGOPEDIDO = codigoPedido;
                                            else
                                                editComplemento.PEDIDOS = pedido;

                                            if (complementoFichaTecnica.PRODUTODETALHE.CODIGO > 0)
                                                editComplemento.CODIGOPRODUTODETALHE = complementoFichaTecnica.PRODUTODETALHE.CODIGO;
                                            else
                                                editComplemento.PRODUTODETALHE = complementoFichaTecnica.PRODUTODETALHE;

                                            // After the SaveChanges above, the parent normally has
                                            // a code, so the link is made by key; the navigation
                                            // is used otherwise.
                                            if (itemEditInt.CODIGO > 0)
                                                editComplemento.CODIGOPAI = itemEditInt.CODIGO;
                                            else
                                                editComplemento.ITEMPEDIDOPAI = itemEditInt;

                                            editComplemento.CODIGOITEMPEDIDOTIPO = (int)ITENSPEDIDOTIPO.ADICIONAL;
                                            editComplemento.DATAHORACADASTRO = DateTime.Now;
                                            editComplemento.IMPRESSO = "N";
                                            editComplemento.JUNCAOMESA = "N";
                                            editComplemento.NOMEPRODUTO = complementoFichaTecnica.PRODUTODETALHE.NomeExtendido;

                                            // In a single pass, the complement keeps its quantity,
                                            // except under a fractional flavor part whose origin
                                            // code is 1, where it is scaled by the part's share,
                                            // e.g. 2 × 0.5 = 1. With several passes it takes its
                                            // per-copy share, e.g. 3 / 3 = 1. When complements are
                                            // kept, the quantity is divided by the pass count and
                                            // the factor instead.
                                            if (!manterQuantidadeComplementos)
                                                editComplemento.QUANTIDADE = editQuantidade <= 1 ? (itemEditInt.QUANTIDADE > 0 && itemEditInt.CODIGOITEMPEDIDOTIPO == (int)ITENSPEDIDOTIPO.COMPLEMENTOITEMFRACIONADO && itemEditInt.CODIGOPEDIDOORIGEM == 1 ? (complementoFichaTecnica.QUANTIDADE * itemEditInt.QUANTIDADE) : complementoFichaTecnica.QUANTIDADE) : complementoFichaTecnica.QUANTIDADE / quantidade;
                                            else
                                                editComplemento.QUANTIDADE = (complementoFichaTecnica.QUANTIDADE / editQuantidade) / fatorMultiplicador;

                                            editComplemento.VALORUNITARIO = complementoFichaTecnica.VALORUNITARIO;
                                            editComplemento.DETALHES = string.Empty;

                                            // A zero-quantity complement gets no cost price.
                                            if (editComplemento.QUANTIDADE > 0)
                                                editComplemento.PRECOCUSTO = complementoFichaTecnica.PRODUTODETALHE.PRECOCUSTO.GetValueOrDefault();

                                            // The complement inherits the origin of its parent
                                            // row, not that of the input complement.
                                            editComplemento.CODIGOPEDIDOORIGEM = itemEditInt.CODIGOPEDIDOORIGEM;

                                            if (complementoFichaTecnica.OpcaoWizardSelecionada.HasValue)
                                                editComplemento.ITEMPEDIDOWIZARDOPCAO = new ITEMPEDIDOWIZARDOPCAO { CODIGOWIZARDOPCAO = complementoFichaTecnica.OpcaoWizardSelecionada.Value };

                                            Db.ITENSPEDIDO.Add(editComplemento);
                                            retorno.Model.AddRange(estSrv.LancarSaida(editComplemento, complementoFichaTecnica.PRODUTODETALHE, codigoUsuario));
                                            Db.SaveChanges();
                                        }
                                    }
                                }
                            }

                            posicaoItem++;
                        }
                    }

                    // Any shortage reported by LancarSaida undoes every row, statement entry and
                    // balance change of this call; the caller gets the shortage list with Success
                    // false.
                    if (retorno.Model.Count() == 0)
                    {
                        transaction.Commit();
                        retorno.Success = true;
                    }
                    else
                    {
                        transaction.Rollback();
                        retorno.Success = false;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure also undoes the whole call before the exception is passed on to
                    // the caller.
                    transaction.Rollback();
                    throw ex;
                }
                finally
                {
                    // Runs on success, on rollback and on exception, so later operations on the
                    // same context work with change detection and validation on again.
                    Db.Configuration.AutoDetectChangesEnabled = true;
                    Db.Configuration.ValidateOnSaveEnabled = true;
                }

            return retorno;

        }        
    }
}
