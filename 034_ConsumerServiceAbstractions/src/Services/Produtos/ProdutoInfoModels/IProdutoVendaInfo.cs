/*
 * Minimal product sale data: code, product type and whether it is sold by kg or liter.
 */
using System;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels
{
    public interface IProdutoVendaInfo
    {
        Int32 Codigo { get; set; }
        ProdutoTipos Tipo { get; set; }
        Boolean PorKgOuLt { get; set; }
    }
}
