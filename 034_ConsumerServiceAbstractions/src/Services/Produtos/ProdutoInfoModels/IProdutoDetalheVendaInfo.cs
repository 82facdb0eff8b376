/*
 * Sale data of one product detail: its own code and its product code, its type, and whether it is
 * sold by kg or liter. It also holds the sale price and several name forms, including size and
 * customized-product names.
 */
using System;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels
{
    public interface IProdutoDetalheVendaInfo
    {
        Int32 Codigo { get; set; }
        Int32 CodigoProduto { get; set; }
        ProdutoTipos Tipo { get; set; }
        Boolean PorKgOuLt { get; set; }
        Decimal PrecoVenda { get; set; }
        String Nome { get; set; }
        String NomeExtendido { get; set; }
        String NomeExtendidoTamanho { get; set; }
        String NomeProdutoPersonalizado { get; set; }
        String Tamanho { get; set; }
    }
}
