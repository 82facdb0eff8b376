/*
 * Turns order items and their complements into display strings for coupon lines. FormatarItem
 * picks a quantity prefix and chooses which price values apply, based on item type and on the
 * ResumirTotal and ExibeComplementos flags. It then turns the positive prices into locale strings
 * and appends observations when they are enabled. FormatarComplemento does the same for a
 * complement, using its parent item and grandparent. Both return PedidoItemImpressao with empty
 * strings for anything that should not print, and neither keeps state between calls.
 */
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels.Commom;

using System;
using System.Collections.Generic;
using System.Linq;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using Consumer.Common.Idiomas.Extensions;

namespace Consumer.Impressao.Services.Utils
{
    public static class FormatacaoImpressao
    {
        public static PedidoItemImpressao FormatarItem(FormatacaoItemParam param, ImpressaoPedidoItem item, ImpressaoPedidoItem pai)
        {
            string nomeItem = "";

            string nome = "";
            string strPrecoUnitario = "";
            string strPrecoItem = "";

            decimal? preco_unit = null, preco_item = null;

            // A zero or negative quantity leaves the prefix empty. A per-kilo item gets a fraction
            // of its parent: with two per-kilo siblings under pai the prefix is "1/2 ", unless the
            // name already contains "1/". That branch reads pai.Filhos, so pai must be set for
            // such items.
            if (item.Quantidade > 0)
            {
                if (item.TipoItem != PedidoItemTipos.ItemPorKilo)
                {
                    var qtd = item.Quantidade;
                    nomeItem = qtd + " ";
                }
                else
                {
                    if (item.Nome.Contains(ImpressaoConstantes.QTD_FRACAO))
                    {
                        nomeItem = "";
                    }
                    else
                    {
                        var qtd = pai.Filhos.Count(s => s.TipoItem == PedidoItemTipos.ItemPorKilo);
                        nomeItem = ImpressaoConstantes.QTD_FRACAO + qtd + " ";
                    }
                }
            }

            // The branches below are tried in order and only the first match sets prices. A price
            // left null prints nothing.
            if (item.TipoItem == PedidoItemTipos.Pacote)
            {
                if (param.ResumirTotal)
                    preco_item = item.ValorTotal;
            }
            else if (item.TipoItem == PedidoItemTipos.PromocaoMenor)
            {
                if (!param.ResumirTotal)
                {
                    if (param.ExibeComplementos)
                    {
                        preco_item = item.ValorItem;
                        preco_unit = item.ValorUnitario;
                    }
                    else
                    {
                        preco_item = item.ValorTotal;

                        // For example, ValorTotal 30 and Quantidade 2 give a unit price of 15. A
                        // zero quantity leaves the unit price null.
                        if (item.Quantidade != 0)
                            preco_unit = Helper.ToDecimal(preco_item / item.Quantidade);
                    }
                }
            }
            else if (item.Quantidade >= 1 && !item.ProdutoPorKgOuLt)
            {
                if (param.ExibeComplementos && !param.ResumirTotal)
                {
                    preco_item = item.ValorItem;
                    preco_unit = item.ValorUnitario;
                }
                else
                {
                    if (item.ValorUnitario == 0 && param.ResumirTotal)
                        preco_item = item.ValorTotal;
                    else
                    {
                        // When not summarizing, a child item's price becomes 0 and so does not
                        // print. Top-level items and all summarized lines use ValorTotal, and the
                        // unit price is that total divided by the quantity.
                        preco_item = !param.ResumirTotal && pai != null ? 0 : item.ValorTotal;

                        preco_unit = Helper.ToDecimal(preco_item / item.Quantidade);
                    }

                }
            }
            else if (pai == null && item.TipoItem == PedidoItemTipos.Composto)
            {
                // A top-level composite item uses ValorComplemento when complements are hidden,
                // but summarizing overrides that with ValorTotal.
                if (!param.ExibeComplementos)
                    preco_item = item.ValorComplemento;

                if (param.ResumirTotal)
                    preco_item = item.ValorTotal;
            }
            else if (item.TipoItem == PedidoItemTipos.ItemPorKilo)
            {
                if (!param.ResumirTotal)
                {
                    if (item.ValorUnitario > 0)
                    {
                        preco_item = item.ValorTotal;
                        preco_unit = item.ValorUnitario;
                    }
                }
            }
            else
            {
                if (item.ValorUnitario > 0)
                {
                    preco_item = item.ValorTotal;
                    preco_unit = item.ValorUnitario;
                }
            }

            // Comparisons with a null decimal? are false, so unset prices stay as empty strings.
            if (!param.ResumirTotal)
            {
                if (preco_unit > 0)
                {
                    strPrecoUnitario = preco_unit.GetValueOrDefault().ToStringLocal();
                }
            }

            if (preco_item > 0)
            {
                // For top-level items pai?.TipoItem is null, so the total prints. It is hidden
                // only for a child of a Reduzido item while summarizing.
                if(pai?.TipoItem != PedidoItemTipos.Reduzido || param.ResumirTotal == false)
                {
                    strPrecoItem = preco_item.GetValueOrDefault().ToStringLocal();
                }
            }

            if (param.ExibeObservacoes && !string.IsNullOrEmpty(item.Observacao))
            {
                // Observation lines are indented by tab1 for top-level items (empty margin) and by
                // tab2 otherwise. Null characters are removed first, and each comma then starts a
                // new "*" line. For example, "sem sal,frio" gives the name, then "  * sem sal",
                // then "  *frio".
                var margemPai = param.Margem == "" ? ImpressaoConstantes.tab1 : ImpressaoConstantes.tab2;
                var subMargem = "\r\n" + margemPai + "*";

                nome = item.Nome + subMargem + " " + item.Observacao?.Replace("\0", "").Replace(",", subMargem);
            }
            else
            {
                nome = item.Nome;
            }

            return new PedidoItemImpressao
            {
                Nome = nome,
                Quantidade = nomeItem,
                ValorUnitario = strPrecoUnitario,
                ValorTotal = strPrecoItem,
            };
        }


        public static PedidoItemImpressao FormatarComplemento(FormatacaoItemParam param, ImpressaoPedidoItemFilho compl, ImpressaoPedidoItem pai, ImpressaoPedidoItem avo)
        {
            // A zero-quantity complement produces no line, so callers must handle null.
            if (compl.Quantidade == 0)
            {
                return null;
            }

            string nomeItem = "";

            string nome = compl.Nome;
            string strPrecoUnitario = "";
            string strPrecoItem = "";

            decimal? preco_unit = compl.ValorUnitario;
            decimal? preco_item = compl.ValorTotal;

            nomeItem = compl.Quantidade + " ";

            int qtdToal = Helper.ToInt32(compl.Quantidade);

            // The complement quantity is converted to a per-unit count of the parent, so 6
            // complements on a parent of quantity 2 give 3.
            if (pai.Quantidade > 0)
                qtdToal = Helper.ToInt32(qtdToal / pai.Quantidade);

            if (pai.TipoItem != PedidoItemTipos.ItemPorKilo)
            {
                // Under a normal parent, a per-unit count of 1 prints just "+ ". Any other count
                // prints the full complement quantity after the plus, such as "+6 ".
                if (qtdToal != 1)
                    nomeItem = "+" + nomeItem;
                else
                    nomeItem = "+ ";
            }
            else
            {
                // Under a per-kilo parent the prefix is a fraction over the grandparent's per-kilo
                // children, such as "+1/2", or "+1/" when there is no grandparent. A per-unit
                // count of 3 makes it "+1/2 x 3 ".
                string descQtd = "+" + ImpressaoConstantes.QTD_FRACAO + (avo == null ? null : avo.Filhos.Count(s => s.TipoItem == PedidoItemTipos.ItemPorKilo).ToString());

                if (qtdToal > 1)
                {
                    nomeItem = string.Format("{0} x {1} ", descQtd, qtdToal);
                }
                else
                {
                    nomeItem = descQtd + " ";
                }
            }

            if (!param.ResumirTotal)
            {
                if (preco_unit > 0)
                {
                    strPrecoUnitario = preco_unit.GetValueOrDefault().ToStringLocal();
                }
            }

            // Complement prices print only when not summarizing.
            if (preco_item > 0 && !param.ResumirTotal)
            {
                strPrecoItem = preco_item.GetValueOrDefault().ToStringLocal();
            }

            return new PedidoItemImpressao
            {
                Nome = nome,
                Quantidade = nomeItem,
                ValorUnitario = strPrecoUnitario,
                ValorTotal = strPrecoItem,
            };
        }
    }
}
