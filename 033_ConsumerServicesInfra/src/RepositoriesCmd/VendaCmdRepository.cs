/*
 * Reads and updates order data through a command repository base class that holds the database
 * connection. Each select method gets a CommandQuery from PedidoQuery or ItemPedidoQuery and
 * passes it to the inherited ExecutarSelectInterno, together with the caller's ISelectParam and a
 * row-mapping delegate from PedidoMap or ItemPedidoMap. The RemoverJson methods build SQL for one
 * order code and run it with ExecutarUpdateInterno. The class keeps no fields of its own, so calls
 * share only the base connection and need no set order.
 */
namespace Consumer.Services.Infra.RepositoriesCmd
{
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using CALVONO.Common.Data.Command;
    using CALVONO.Common.Data.Command.Sql;

    using Consumer.Abstractions.Data.V2.Repositories;
    using Consumer.ServiceAbstractions.RepositoriesCmd;
    using Consumer.ServiceAbstractions.RepositoriesCmd.VendaCmd;
    using Consumer.Services.Infra.RepositoriesCmd.Mapping;
    using Consumer.Services.Infra.RepositoriesCmd.Queries;

    /// <summary>
    /// Classe del RepositoryVendav2
    /// </summary>
    public class VendaCmdRepository : CmdRepositoryModel, IVendaCmdRepository
    {
        #region Constructor

        /// <summary>
        /// The connection goes straight to CmdRepositoryModel, and every query and update below
        /// runs through the inherited helpers that use it.
        /// </summary>
        public VendaCmdRepository(IDbConnection connection) : base(connection)
        {
        }

        #endregion

        #region SELECT
        /// <summary>
        /// cria filtro do Pedido
        /// </summary>
        /// <param name="selParam"></param>
        /// <returns></returns>
        public IEnumerable<PedidoInfo> SelecionarPedido(ISelectParam selParam)
        {
            CommandQuery cmdQuery = PedidoQuery.CreateSelecaoPedido();

            // The base helper combines the selParam filters with this query, and
            // PedidoMap.MapToPedidoInfo is the delegate that builds each PedidoInfo.
            return ExecutarSelectInterno<PedidoInfo>(selParam,
                                                     cmdQuery,
                                                     PedidoMap.MapToPedidoInfo);
        }

        /// <summary>
        /// cria filtro do Pedido Delivery
        /// </summary>
        /// <param name="selParam"></param>
        /// <returns></returns>
        public IEnumerable<PedidoDeliveryInfo> SelecionarPedidoDelivery(ISelectParam selParam)
        {
            var cmdQuery = PedidoQuery.CreateSelecaoPedidoDelivery();

            return ExecutarSelectInterno<PedidoDeliveryInfo>(selParam,
                                                     cmdQuery,
                                                     PedidoMap.MapToPedidoDeliveryInfo);
        }

        /// <summary>
        /// Seleciona pedidos para remover json
        /// </summary>
        /// <param name="selParam"></param>
        /// <returns></returns>
        public IEnumerable<PedidoJsonInfo> SelecionarPedidosRemoverJson(ISelectParam selParam)
        {
            var cmdQuery = PedidoQuery.CreateSelecaoPedidoRemoverJson();

            return ExecutarSelectInterno<PedidoJsonInfo>(selParam,
                                                     cmdQuery,
                                                     PedidoMap.MapToPedidoJsonInfo);
        }

        /// <summary>
        /// cria filtro do Pedido
        /// </summary>
        /// <param name="selParam"></param>
        /// <returns></returns>
        public ItemPedidoValidacaoPromocao SelecionarItemPedidoValidacao(ISelectParam selParam)
        {
            var cmdQuery = ItemPedidoQuery.CreateSelecaoItemPedidoValidacaoPromocao();

            // Only the first mapped result is kept. If the select yields nothing, the method
            // returns the default of ItemPedidoValidacaoPromocao, which is null if that type is a
            // class.
            return ExecutarSelectInterno<ItemPedidoValidacaoPromocao>(
                selParam,
                cmdQuery,
                ItemPedidoMap.MapToItemPedidoValidacaoPromocao).FirstOrDefault();
        }

        /// <summary>
        /// ObterLimpezaJsonOrderIntegration builds the order code into the update, and the nullable
        /// int from ExecutarUpdateInterno is returned unchanged.
        /// </summary>
        public int? RemoverJsonPedidoOrderIntegration(int codPedido)
        {
            var sqlData = PedidoQuery.ObterLimpezaJsonOrderIntegration(codPedido);

            return ExecutarUpdateInterno(sqlData);
        }
        /// <summary>
        /// Same contract as RemoverJsonPedidoOrderIntegration, but the update built by
        /// ObterLimpezaJsonMeldaNia targets the MeldaNia JSON.
        /// </summary>
        public int? RemoverJsonPedidoMeldaNia(int codPedido)
        {
            var sqlData = PedidoQuery.ObterLimpezaJsonMeldaNia(codPedido);

            return ExecutarUpdateInterno(sqlData);
        }

        /// <summary>
        /// This has the same shape as the two methods above, with ObterLimpezaJsonIFood building
        /// the update. Nothing here checks codPedido before it goes into the SQL.
        /// </summary>
        public int? RemoverJsonPedidoIFood(int codPedido)
        {
            var sqlData = PedidoQuery.ObterLimpezaJsonIFood(codPedido);

            return ExecutarUpdateInterno(sqlData);
        }
        #endregion SELECT

        
        #region Spec Queries

        /// <summary>
        /// This returns only order codes. The same PedidoMap.MapToPedidoCodigo mapper serves the
        /// two methods below, so all three queries must yield rows that this mapper can read.
        /// </summary>
        public IEnumerable<int> SelecionarPedidoCodigo(ISelectParam selParam)
        {
            var cmdQuery = PedidoQuery.CreateSelecaoPedidoCodigo();

            return ExecutarSelectInterno<int>(selParam,
                                                cmdQuery,
                                                PedidoMap.MapToPedidoCodigo);
        }

        /// <summary>
        /// cria filtro do Pedido código do menor NroItem
        /// </summary>
        /// <param name="selParam"></param>
        /// <returns></returns>
        public IEnumerable<int> SelecionarPedidoCodigoPrimeiro(ISelectParam selParam)
        {
            // This differs from SelecionarPedidoCodigo only in the query that
            // CreateSelecaoPedidoCodigoPrimeiro builds, and it still returns a sequence rather
            // than a single code.
            var cmdQuery = PedidoQuery.CreateSelecaoPedidoCodigoPrimeiro();

            return ExecutarSelectInterno<int>(selParam,
                                                cmdQuery,
                                                PedidoMap.MapToPedidoCodigo);
        }

        /// <summary>
        /// cria filtro do Pedido
        /// </summary>
        /// <param name="selParam"></param>
        /// <returns></returns>
        public IEnumerable<int> SelecionarItensLancados(ISelectParam selParam)
        {
            // The item query CreateSelecaoItensPedido is paired with the order-code mapper, so
            // each returned int is whatever MapToPedidoCodigo reads from these rows.
            var cmdQuery = PedidoQuery.CreateSelecaoItensPedido();

            return ExecutarSelectInterno<int>(selParam,
                                                cmdQuery,
                                                PedidoMap.MapToPedidoCodigo);
        }
        #endregion Spec Queries
    }
}
