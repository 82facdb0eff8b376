/*
 * Order-level queries: a tag string and a requested-account string per order, an int from
 * SelecionarSenhaUnica, and the most-bought products for a client since a start date.
 */
using System;
using System.Collections.Generic;

using Consumer.Abstractions.Data.V2.Repositories;

namespace Consumer.ServiceAbstractions.RepositoriesCmd
{
    public interface IPedidoCmdRepository : IRepository
    {
        string SelecionarTag(int codPedido);

        string SelecionarContaSolicitada(int codPedido);

        int SelecionarSenhaUnica();

        int? SelecionarProdutoMaisComprado(int codCliente, DateTime inicioEm);

        /// <summary>
        /// Returns int? entries, so any single item may be null.
        /// </summary>
        IEnumerable<int?> SelecionarProdutosMaisComprados(int codCliente, DateTime inicioEm, int primeiros);
    }
}
