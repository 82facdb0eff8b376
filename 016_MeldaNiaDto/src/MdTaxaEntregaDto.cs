/*
 * Describes one delivery fee area: value, estimated time, an optional pause window, and the area
 * shape as polygon points and CEP ranges.
 */
using System;
using System.Collections.Generic;

namespace MeldaNia.Dto
{
    /// <summary> Classe DTO de TaxaEntrega </summary>
    /// <remarks>Gerada pelo Gerador de Código</remarks>
    [Serializable]
    public class MdTaxaEntregaDto
    {
        #region Código Classe

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public decimal Valor { get; set; }
        public int? TempoEstimadoMinutos { get; set; }
        public DateTime? PausaTemporariaInicio { get; set; }
        public DateTime? PausaTemporariaFim { get; set; }
        /// <summary>
        /// IEnumerable may be lazy, so enumerating it more than once can repeat the work behind it.
        /// </summary>
        public IEnumerable<MdTaxaEntregaPoligonoDto> MdTaxaEntregaPoligonoDto { get; set; }
        public IEnumerable<MdTaxaEntregaCepDto> MdTaxaEntregaCepDto { get; set; }

        #endregion Código Classe
    }
}
