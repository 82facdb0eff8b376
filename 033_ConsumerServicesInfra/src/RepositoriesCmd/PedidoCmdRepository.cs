using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.ServiceAbstractions.RepositoriesCmd;
using Consumer.Services.Infra.RepositoriesCmd.Mapping;
using Consumer.Services.Infra.RepositoriesCmd.Queries;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Consumer.Services.Infra.RepositoriesCmd
{
    /// <summary>
    /// Repositório para a entidade <see cref="Pedido" />.
    /// </summary>
    public class PedidoCmdRepository
        : CmdRepositoryModel, IPedidoCmdRepository
    {
        /// <summary>
        /// Inicia uma nova instância de <see cref="PedidoCmdRepository" />.
        /// </summary>
        /// <param name="connection">Conexão com o banco de dados.</param>
        public PedidoCmdRepository(IDbConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Retorna a tag de um pedido.
        /// </summary>
        /// <param name="codPedido">Código do pedido.</param>
        /// <returns>Retorna a tag de um pedido.</returns>
        public string SelecionarTag(int codPedido)
        {
            var cmd = PedidoQuery.CreateSelecaoTag(codPedido);
            var result = ExecutarSelectInterno(cmd, PedidoMap.MapToPedidoTag);

            if (result == null)
                return null;

            return result.FirstOrDefault();
        }

        /// <summary>
        /// Retorna a conta solicitada de um pedido. 
        /// Ex: 'Delivery', 'Conta', etc.
        /// </summary>
        /// <param name="codPedido">Código do pedido.</param>
        /// <returns>Retorna a conta solicitada de um pedido.</returns>
        public string SelecionarContaSolicitada(int codPedido)
        {
            var cmd = PedidoQuery.CreateSelecaoContaSolicitada(codPedido);
            // The text column is read with the same mapper used for the tag, so both queries must
            // return their value in the shape MapToPedidoTag expects.
            var result = ExecutarSelectInterno(cmd, PedidoMap.MapToPedidoTag);

            if (result == null)
                return null;

            return result.FirstOrDefault();
        }


        /// <summary>
        /// Retorna a senha sequencial.
        /// </summary>
        /// <returns>Retorna a senha sequencial.</returns>
        public int SelecionarSenhaUnica()
        {
            var cmd = PedidoQuery.CreateSelecaoSenhaUnica();
            // The return type is a plain int, so an empty result gives 0, which cannot be told
            // apart from a real value of 0.
            var result = ExecutarSelectInterno(cmd, PedidoMap.MapToSenhaUnica);
            return result.FirstOrDefault();
        }

        /// <summary>
        /// Retorna o produto mais comprado por um cliente a partir de uma determinada data.
        /// </summary>
        /// <param name="codCliente">Código do cliente.</param>
        /// <param name="inicioEm">Data a qual a consulta iniciará.</param>
        /// <returns>Retorna o produto mais comprado por um cliente a partir de uma determinada data.</returns>
        public int? SelecionarProdutoMaisComprado(int codCliente, DateTime inicioEm)
        {
            // Asks for only the top item; with no purchases since inicioEm, the result is null.
            var cmd = PedidoQuery.CreateSelecaoMaisComprado(codCliente, inicioEm, primeiros: 1);
            var result = ExecutarSelectInterno(cmd, PedidoMap.MapToCodigoProdutoDetalhe);
            return result.FirstOrDefault();
        }

        /// <summary>
        /// Retorna os N produtos mais comprados por um cliente a partir de uma determinada data.
        /// </summary>
        /// <param name="codCliente">Código do cliente.</param>
        /// <param name="inicioEm">Data a qual a consulta iniciará.</param>
        /// <param name="primeiros">Topo da quantidade de resultados.</param>
        /// <returns> Retorna os N produtos mais comprados por um cliente a partir de uma determinada data.</returns>
        public IEnumerable<int?> SelecionarProdutosMaisComprados(int codCliente, DateTime inicioEm, int primeiros)
        {
            // primeiros sets the size of the result; the list may be shorter or empty when the
            // client bought fewer distinct products.
            var cmd = PedidoQuery.CreateSelecaoMaisComprado(codCliente, inicioEm, primeiros);
            var result = ExecutarSelectInterno(cmd, PedidoMap.MapToCodigoProdutoDetalhe);
            // The list is returned as it comes from the database, so the order the query sets is
            // kept.
            return result;
        }
    }
}
