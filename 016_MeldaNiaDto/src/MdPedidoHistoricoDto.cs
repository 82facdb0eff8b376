/*
 * Records one history entry of an order: the order code, a description, a status code with its
 * text, a history type string and the insert time.
 */
using System;

namespace MeldaNia.Dto
{
    /// <summary> Classe DTO de PedidoHistorico </summary>
    /// <remarks>Gerada pelo Gerador de Código</remarks>
    [Serializable]
    public class MdPedidoHistoricoDto
    {
        #region Código Classe

        public long Codigo { get; set; }
        public long CodigoPedido { get; set; }
        public string Descricao { get; set; }
        public int CodigoStatus { get; set; }
        public string DescricaoStatus { get; set; }
        public string TipoHistorico { get; set; }
        public DateTime DataInsert { get; set; }

        #endregion Código Classe
    }
}
