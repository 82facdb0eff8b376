using System;

namespace MeldaNia.Dto
{
    /// <summary> Classe DTO de TaxaEntregaCep </summary>
    /// <remarks>Gerada pelo Gerador de Código</remarks>
    [Serializable]
    public class MdTaxaEntregaCepDto
    {
        #region Código Classe

        public long Codigo { get; set; }
        public int CodigoTaxaEntrega { get; set; }
        public int CodigoFirebird { get; set; }
        /// <summary>
        /// Postcodes are held as int, so leading zeros and dashes are dropped before storing.
        /// </summary>
        public int CepInicial { get; set; }

        /// <summary>
        /// Quando um valor for informado, habilitar o campo para "unidade" da controller
        /// </summary>
        public int? CepFinal { get; set; }
        /// <summary>
        /// Optional street number range inside the postcode; null leaves the number unbounded.
        /// </summary>
        public int? NumeroInicial { get; set; }
        public int? NumeroFinal { get; set; }

        #endregion Código Classe
    }
}
