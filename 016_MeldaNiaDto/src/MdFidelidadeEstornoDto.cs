using System;
using System.Collections.Generic;

namespace MeldaNia.Dto
{
    /// <summary>
    /// Refunds loyalty movements tied to the order with this Guid.
    /// </summary>
    public class FidelidadeEstornoRequest
    {
        public Guid CodigoGuidPedido { get; set; }
    }

    public class FidelidadeEstornoResponse
    {
        /// <summary>
        /// O tipo da campanha
        /// </summary>
        public string Tipo { get; set; }

        /// <summary>
        /// Valor total do estorno
        /// </summary>
        public decimal ValorTotalEstorno { get; set; }

        /// <summary>
        /// Lista das campanhas estornadas
        /// </summary>
        public List<FidelidadeCampanhaEstornoResponse> Campanhas { get; set; }
    }

    public class FidelidadeCampanhaEstornoResponse
    {
        /// <summary>
        /// O Nome da campanha
        /// </summary>
        public string Campanha { get; set; }

        /// <summary>
        /// Valor estornado na campanha
        /// </summary>
        public decimal ValorEstorno { get; set; }

        /// <summary>
        /// Mensagem de retorno da campanha
        /// </summary>
        public string MensagemRetorno { get; set; }
    }
}
