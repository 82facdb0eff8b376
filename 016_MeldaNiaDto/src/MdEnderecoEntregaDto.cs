/*
 * Describes a delivery address: contact name, street fields, up to three phones, and two
 * coordinate pairs, one plain and one manual, with a string recording their origin.
 */
using System;

namespace MeldaNia.Dto
{
    /// <summary> Classe DTO de EnderecoEntrega </summary>
    /// <remarks>Gerada pelo Gerador de Código</remarks>
    [Serializable]
    public class MdEnderecoEntregaDto
    {
        #region Código Classe

        public long Codigo { get; set; }
        public string NomeContato { get; set; }
        public string EndCep { get; set; }
        public string EndLogradouro { get; set; }
        public string EndNumero { get; set; }
        public string EndComplemento { get; set; }
        public string EndReferencia { get; set; }
        public string EndBairro { get; set; }
        public string EndCidade { get; set; }
        public string EndEstado { get; set; }
        public string Telefone01 { get; set; }
        public string Telefone02 { get; set; }
        public string Telefone03 { get; set; }
        public decimal? Lat { get; set; }
        public decimal? Lon { get; set; }
        /// <summary>
        /// The manual pair sits beside Lat and Lon without replacing them; nothing in this type
        /// picks which pair wins.
        /// </summary>
        public decimal? LatManual { get; set; }
        public decimal? LonManual { get; set; }
        public string LatLonOrigem { get; set; }
        /// <summary>
        /// Not nullable; unset reads as DateTime.MinValue.
        /// </summary>
        public DateTime DataInsert { get; set; }

        #endregion Código Classe
    }
}
