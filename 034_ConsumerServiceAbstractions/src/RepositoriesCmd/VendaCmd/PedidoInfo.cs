using CALVONO.Common;
using System;
namespace Consumer.ServiceAbstractions.RepositoriesCmd.VendaCmd
{
    /// <summary>
    /// Informações básicas do pedido
    /// </summary>
    public class PedidoInfo
    {
        #region PROPRIEDADES

        /// <summary>
        /// Código do pedido
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Número do pedido
        /// </summary>
        public int? Numero { get; set; }

        /// <summary>
        /// Data/Hora de abertura do pedido
        /// </summary>
        public DateTime DataAbertura { get; set; }

        /// <summary>
        /// Data/Hora de fechamento do pedido
        /// </summary>
        public DateTime? DataFechamento { get; set; }

        /// <summary>
        /// Data/Hora de exclusão do pedido
        /// </summary>
        public DateTime? DataExclusao { get; set; }

        /// <summary>
        /// Tipo do Pedido
        /// </summary>
        public PedidosTipo TipoEnum { get; set; }

        /// <summary>
        /// Origem do Pedido
        /// </summary>
        public PedidoOrigens OrigemEnum { get; set; }

        /// <summary>
        /// Se o pedido esta aberto ou não
        /// </summary>
        public bool Aberto { get; set; }

        /// <summary>
        /// Indica que conta foi solicitada
        /// </summary>
        public bool ContaSolicitada { get; set; }

        /// <summary>
        /// Número de senha do pedido
        /// </summary>
        public int? Senha { get; set; }

        /// <summary>
        /// Observação do pedido
        /// </summary>
        public string Observacao { get; set; }

        /// <summary>
        /// Total do Pedido
        /// </summary>
        public decimal? TotalPedido { get; set; }

        /// <summary>
        /// Item and discount totals are nullable, so null is not the same as zero.
        /// </summary>
        public decimal? TotalItens { get; set; }

        public decimal? TotalDesconto { get; set; }
        #endregion

    }
}
