/*
 * Reads a ResumoItens for one order, and the nullable decimal sum of its main items.
 */
using Consumer.Abstractions.Data.V2.Repositories;

namespace Consumer.ServiceAbstractions.RepositoriesCmd
{
    public interface IPedidoItemCmdRepository : IRepository
    {
        PedidoItem.ResumoItens SelecionarResumo(int codPedido);

        decimal? SomarItensPrincipais(int codPedido);
    }
}
