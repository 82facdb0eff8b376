/*
 * Holds one address that belongs to a contact through CODIGOCONTATO. It has street fields,
 * coordinates, a PRINCIPAL flag, and optional delivery fee, municipality and country codes.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("ENDERECO")]
    public class ENDERECO
    {
        public ENDERECO()
        {
        }
        [Key]
        public int CODIGO { get; set; }
        public int CODIGOCONTATO { get; set; }

        /// <summary>
        /// PRINCIPAL is a plain bool on each row. Nothing here limits a contact to a single
        /// principal address.
        /// </summary>
        public bool PRINCIPAL { get; set; }

        [StringLength(10)]
        public string CEP { get; set; }

        [StringLength(80)]
        public string LOGRADOURO { get; set; }

        [StringLength(10)]
        public string NUMERO { get; set; }

        [StringLength(60)]
        public string BAIRRO { get; set; }

        [StringLength(50)]
        public string CIDADE { get; set; }

        [StringLength(2)]
        public string UF { get; set; }

        [StringLength(150)]
        public string COMPLEMENTO { get; set; }
        [StringLength(250)]
        public string REFERENCIA { get; set; }

        [StringLength(80)]
        public string DESCRICAO { get; set; }
        public double? LAT { get; set; }
        public double? LON { get; set; }

        /// <summary>
        /// DATAINSERT here is a full DateTime that keeps the time, unlike the date-only columns on
        /// CONTATOS.
        /// </summary>
        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }

        public DateTime? DATADELETE { get; set; }

        public int? CODIGOTAXAENTREGA { get; set; }

        public int? CODIGOMUNICIPIO { get; set; }

        public int? CODIGOPAIS { get; set; }

        /// <summary>
        /// ForeignKey makes the non-nullable CODIGOCONTATO the column behind this navigation. A new
        /// address therefore needs that code, or an attached contact, before saving.
        /// </summary>
        [ForeignKey("CODIGOCONTATO")]
        public virtual CONTATOS CONTATOS { get; set; }
    }
}
