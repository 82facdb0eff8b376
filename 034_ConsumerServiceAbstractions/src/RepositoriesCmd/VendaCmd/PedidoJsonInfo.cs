using CALVONO.Common;
namespace Consumer.ServiceAbstractions.RepositoriesCmd.VendaCmd
{
    /// <summary>
    /// Info de Pedido sem informações detalhadas
    /// </summary>
    public class PedidoJsonInfo
    {
        #region PROPRIEDADES

        /// <summary>
        /// Código do pedido
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Origem do pedido
        /// </summary>
        public PedidoOrigens OrigemEnum { get; set; }

        #endregion
    }
}
