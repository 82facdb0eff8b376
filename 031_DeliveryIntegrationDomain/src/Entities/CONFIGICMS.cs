/*
 * Maps rows of Firebird.CONFIGICMS, keyed by a short CODIGO, each with a required NOME, a required
 * three-character SITUACAOTRIBUTARIA and many optional percentage and amount values. Nullable
 * decimals keep "not set" apart from zero. The entity links to CFOP, ORIGEMMERCADORIA and
 * SITUACAOTRIBUTARIA entities, to one product through PRODUTO and to a collection of products
 * through PRODUTOS.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.CONFIGICMS")]
    public partial class CONFIGICMS
    {
        public CONFIGICMS()
        {
            // Starting PRODUTOS as an empty set lets callers add products to a new instance
            // without a null check.
            PRODUTOS = new HashSet<PRODUTOS>();
        }

        [Key]
        public short CODIGO { get; set; }

        [Required]
        [StringLength(255)]
        public string NOME { get; set; }

        public short CFOP { get; set; }

        public short ORIGEMMERCADORIA { get; set; }

        [Required]
        [StringLength(3)]
        public string SITUACAOTRIBUTARIA { get; set; }

        public short? CODIGOMODALIDADEBCICMS { get; set; }

        public decimal? PERCENTUALREDUCAOBCICMS { get; set; }

        public int? CODIGOPRODUTO { get; set; }

        public decimal? ALIQUOTAICMS { get; set; }

        public decimal? PERCFCP { get; set; }

        public short? CODIGOMODALIDADEBCICMSST { get; set; }

        public decimal? PERCMVAST { get; set; }

        public decimal? PERCREDUBCICMSST { get; set; }

        public decimal? ALIQUOTAICMSST { get; set; }

        public decimal? PERCFCPST { get; set; }

        public decimal? VALBCICMSSTRET { get; set; }

        public decimal? ALIQUOTASUPCONSUMIDOR { get; set; }

        public decimal? VALICMSPROPRIOSUB { get; set; }

        public decimal? VALICMSSTRET { get; set; }

        public decimal? VALBCFCPSTRET { get; set; }

        public decimal? PERCFCPSTRET { get; set; }

        public decimal? VALFCPSTRET { get; set; }

        public short? CODIGOMOTIVOICMSDESNONERADO { get; set; }

        public decimal? VALICMSDESONERADO { get; set; }

        public decimal? PERCCREDITOSN { get; set; }

        public decimal? PERCREDUBCEFET { get; set; }

        public decimal? PERCICMSEFET { get; set; }

        [StringLength(10)]
        public string CODBENEFISCAL { get; set; }

        /// <summary>
        /// Navigation properties carry a 1 suffix where a scalar of the same name exists, so CFOP
        /// is the short value and CFOP1 is the related entity object.
        /// </summary>
        public virtual CFOP CFOP1 { get; set; }

        public virtual ORIGEMMERCADORIA ORIGEMMERCADORIA1 { get; set; }

        public virtual SITUACAOTRIBUTARIA SITUACAOTRIBUTARIA1 { get; set; }

        public virtual PRODUTOS PRODUTO { get; set; }

        public virtual ICollection<PRODUTOS> PRODUTOS { get; set; }

        /// <summary>
        /// Non-nullable short, so a new instance starts at 0 unless it is set.
        /// </summary>
        public short ICMSDESONDIMINUIVALORNF { get; set; }

        public decimal? PERCICMSDESON { get; set; }
    }
}
