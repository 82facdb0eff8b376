using Consumer.ServiceAbstractions.RepositoriesCmd;
using Consumer.ServiceAbstractions.RepositoriesCmd.PedidoItem;
using Consumer.Services.Infra.RepositoriesCmd.Mapping;
using Consumer.Services.Infra.RepositoriesCmd.Queries;
using System.Data;
using System.Linq;

namespace Consumer.Services.Infra.RepositoriesCmd
{
    /// <summary>
    /// Repositório para a entidade <see cref="PedidoItem" />.
    /// </summary>
    public class PedidoItemCmdRepository
        : CmdRepositoryModel, IPedidoItemCmdRepository
    {
        /// <summary>
        /// Inicia uma nova instância de <see cref="PedidoItemCmdRepository" />.
        /// </summary>
        /// <param name="connection">Conexão com o banco de dados.</param>
        public PedidoItemCmdRepository(IDbConnection connection)
            : base(connection)
        {
        }


        /// <summary>
        /// Retorna o resumo dos itens de um pedido.
        /// </summary>
        /// <param name="codPedido">Código do pedido.</param>
        /// <returns>Retorna o resumo dos itens do pedido.</returns>
        public ResumoItens SelecionarResumo(int codPedido)
        {
            var cmd = PedidoItemQuery.CreateSelecaoResumoItens(codPedido);
            var result = ExecutarSelectInterno(cmd, PedidoItemMap.MapToResumoItens);

            // This branch never runs, because the select always returns a list; when no row is
            // found the method returns null from FirstOrDefault.
            if (result == null)
                return null;

            return result.FirstOrDefault();
        }

        /// <summary>
        /// Soma o valor total dos itens principais de um pedido.
        /// </summary>
        /// <param name="codPedido">Código do pedido.</param>
        /// <returns>A soma, ou null quando o pedido não tem itens principais.</returns>
        public decimal? SomarItensPrincipais(int codPedido)
        {
            var cmd = PedidoItemQuery.CreateSomaItensPrincipais(codPedido);
            return ExecutarSelectInterno(cmd, PedidoItemMap.MapToSomaTotal).FirstOrDefault();
        }
    }
}
