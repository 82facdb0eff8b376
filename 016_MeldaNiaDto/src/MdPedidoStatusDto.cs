using System;

namespace MeldaNia.Dto
{
    /// <summary> Classe DTO de PedidoStatus </summary>
    /// <remarks>Gerada pelo Gerador de Código</remarks>
    [Serializable]
    public class MdPedidoStatusDto
    {
        #region Código Classe

        /// <summary>
        /// The order is found by its Guid; the numeric code is nullable because it may not exist
        /// yet.
        /// </summary>
        public Guid GuidPedido { get; set; }
        public int? CodigoPedidoFirebird { get; set; }
        public int CodigoStatus { get; set; }
        /// <summary>
        /// Optional text sent along with the status change.
        /// </summary>
        public string Observacoes { get; set; }

        #endregion Código Classe
    }
}
