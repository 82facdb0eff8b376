/*
 * Maps the tax figures for one ITENSPEDIDO: quantity, unit, gross and net values, three required
 * situation codes linked to SITUACAOTRIBUTARIA, SITUACAOTRIBUTARIAPIS and
 * SITUACAOTRIBUTARIACOFINS, and optional ICMS, ICMS ST, PIS and COFINS bases, rates and amounts.
 * The class only stores values: no property is computed from another, so callers must fill the
 * figures in agreement with each other.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.ITEMPEDIDOFISCAL")]
    public class ITEMPEDIDOFISCAL
    {
        [Key]
        public int CODIGO { get; set; }

        /// <summary>
        /// These four values are non-nullable decimals and hold 0 on a new instance until set,
        /// while every tax figure after the situation codes is nullable and starts null.
        /// </summary>
        public decimal QUANTIDADE { get; set; }

        public decimal VALORUNITARIO { get; set; }

        public decimal VALORBRUTO { get; set; }

        public decimal VALORLIQUIDO { get; set; }

        /// <summary>
        /// Required with a three-character cap, while the PIS and COFINS codes below are capped at
        /// two; Required rejects null and, by default, empty strings.
        /// </summary>
        [Required]
        [StringLength(3)]
        public string ICMSSITTRIBUTARIA { get; set; }

        [Required]
        [StringLength(2)]
        public string PISSITTRIBUTARIA { get; set; }

        [Required]
        [StringLength(2)]
        public string COFINSSITTRIBUTARIA { get; set; }

        /// <summary>
        /// Nullable, so a stored 0 and an absent value stay distinct.
        /// </summary>
        public decimal? VALORRATEIOACRESCIMO { get; set; }

        public decimal? VALORRATEIODESCONTO { get; set; }

        /// <summary>
        /// ICMSMODBASECALC, ICMSSTMODBASECALC and ICMSDESONERADOMOTIVO are the only short columns
        /// in this class; every other tax field is a decimal.
        /// </summary>
        public short? ICMSMODBASECALC { get; set; }

        public decimal? ICMSPERCREDUCBASECALC { get; set; }

        public decimal? ICMSVALBASECALC { get; set; }

        public decimal? ICMSPERC { get; set; }

        public decimal? ICMSVAL { get; set; }

        public decimal? ICMSPERCFCP { get; set; }

        public decimal? ICMSVALFCP { get; set; }

        public short? ICMSSTMODBASECALC { get; set; }

        public decimal? ICMSSTPERCMVA { get; set; }

        public decimal? ICMSSTPERCREDUBC { get; set; }

        public decimal? ICMSSTVALBC { get; set; }

        public decimal? ICMSSTPERC { get; set; }

        public decimal? ICMSSTVAL { get; set; }

        public decimal? ICMSSTPERCFCP { get; set; }

        public decimal? ICMSSTVALFCP { get; set; }

        public decimal? ICMSSTRETVALBC { get; set; }

        public decimal? ICMSSTALIQSUPCONSUMIDOR { get; set; }

        public decimal? ICMSSTVALPROPRIOSUB { get; set; }

        public decimal? ICMSSTRETVAL { get; set; }

        public decimal? ICMSSTRETVALBCFCP { get; set; }

        public decimal? ICMSSTRETPERCFCP { get; set; }

        public decimal? ICMSSTRETVALFCP { get; set; }

        public short? ICMSDESONERADOMOTIVO { get; set; }

        public decimal? ICMSDESONERADOVAL { get; set; }

        public decimal? ICMSSNPERCCREDITO { get; set; }

        public decimal? ICMSSNVALCREDITO { get; set; }

        public decimal? ICMSEFETPERCREDUBC { get; set; }

        public decimal? ICMSEFETVALBC { get; set; }

        public decimal? ICMSEFETPERC { get; set; }

        public decimal? ICMSEFETVAL { get; set; }

        public decimal? PISVALBASECALC { get; set; }

        public decimal? PISPERC { get; set; }

        public decimal? PISQTDBASECALC { get; set; }

        public decimal? PISVALALIQ { get; set; }

        public decimal? PISVAL { get; set; }

        public decimal? COFINSVALBASECALC { get; set; }

        public decimal? COFINSPERC { get; set; }

        public decimal? COFINSQTDBASECALC { get; set; }

        public decimal? COFINSVALALIQ { get; set; }

        public decimal? COFINSVAL { get; set; }

        public virtual ITENSPEDIDO ITENSPEDIDO { get; set; }

        public virtual SITUACAOTRIBUTARIA SITUACAOTRIBUTARIA { get; set; }

        public virtual SITUACAOTRIBUTARIACOFINS SITUACAOTRIBUTARIACOFINS { get; set; }

        public virtual SITUACAOTRIBUTARIAPIS SITUACAOTRIBUTARIAPIS { get; set; }

        public ITEMPEDIDOFISCAL()
        {
        }

        /// <summary>
        /// Nullable decimals like the figures above, with no length or range attribute.
        /// </summary>
        public decimal? ICMSDESONVALDESCNF { get; set; }

        public decimal? IVAPERCENCUAL { get; set; }

        public decimal? IVAVALOR { get; set; }
    }
}
