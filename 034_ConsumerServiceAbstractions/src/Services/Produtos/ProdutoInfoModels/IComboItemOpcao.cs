/*
 * One selectable option of a combo item: the product detail it offers, that detail's category, its
 * quantity, its price inside the combo and whether it is selected.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels
{
    public interface IComboItemOpcao
    {
        Boolean Selecionado { get; set; }
        Int32 CodigoComboItemOpcao { get; set; }
        Int32 CodigoProdutoDetalhe { get; set; }
        String NomeProdutoDetalhe { get; set; }
        Int32 CodigoCategoria { get; set; }
        Decimal Quantidade { get; set; }
        Decimal PrecoNoCombo { get; set; }
    }
}
