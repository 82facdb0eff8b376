/*
 * Describes one address of a contact, with an optional municipality, country, delivery fee code
 * and coordinates, plus insert, update and delete timestamps. Its StringLength attributes take
 * effect only when the caller runs DataAnnotations validation.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Credenciais
{
    /// <summary>
    /// Marked Serializable, so every field type here must stay serializable for binary or session
    /// storage to work.
    /// </summary>
    [Serializable]
    public class EnderecoDto
    {
        public int Codigo { get; set; }
        public int CodigoContato { get; set; }
        /// <summary>
        /// Nullable, so an address can exist without a municipality or country code.
        /// </summary>
        public int? CodigoMunicipio { get; set; }
        public int? CodigoPais { get; set; }
        public bool Principal { get; set; }
        /// <summary>
        /// StringLength sets only a maximum, and a null value passes validation, so an absent
        /// postal code is accepted.
        /// </summary>
        [StringLength(10)]
        public string Cep { get; set; }
        [StringLength(80)]
        public string Logradouro { get; set; }
        [StringLength(10)]
        public string Numero { get; set; }
        [StringLength(60)]
        public string Bairro { get; set; }
        [StringLength(50)]
        public string Cidade { get; set; }
        /// <summary>
        /// No MinimumLength is set, so a one-character or empty UF also passes the two-character
        /// limit.
        /// </summary>
        [StringLength(2)]
        public string UF { get; set; }
        [StringLength(150)]
        public string Complemento { get; set; }
        [StringLength(250)]
        public string Referencia { get; set; }
        [StringLength(80)]
        public string Descricao { get; set; }
        /// <summary>
        /// Both coordinates are nullable; nothing here requires Lat and Lon to be set together.
        /// </summary>
        public double? Lat { get; set; }
        public double? Lon { get; set; }
        public DateTime DataInsert { get; set; }
        public DateTime? DataUpdate { get; set; }
        /// <summary>
        /// Nullable delete and update times let a record stay stored with no change or removal
        /// recorded.
        /// </summary>
        public DateTime? DataDelete { get; set; }
        public int? CodigoTaxaEntrega { get; set; }
    }
}
