/*
 * Maps a discount coupon: its validity window, active and hidden flags, usage limits, minimum
 * order value, and discount amount and type. Navigations reach the product details, weekly
 * schedules and orders tied to the coupon. The constructor makes all three collections empty, so a
 * new coupon can take children at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{

    [Table("Firebird.CUPOM")]
    public class CUPOM
    {
        public CUPOM()
        {
            this.CUPOMPRODUTODETALHE = new HashSet<CUPOMPRODUTODETALHE>();
            this.CUPOMAGENDA = new HashSet<CUPOMAGENDA>();
            this.PEDIDOS = new HashSet<PEDIDOS>();
        }

        [Key]
        public int CODIGO { get; set; }

        [Required]
        [StringLength(20)]
        public string NOME { get; set; }

        /// <summary>
        /// VALIDADEINICIO and VALIDADEFIM are non-nullable, so every coupon carries both bounds. If
        /// they are left unset, both hold DateTime.MinValue.
        /// </summary>
        public DateTime VALIDADEINICIO { get; set; }

        public DateTime VALIDADEFIM { get; set; }

        public bool ATIVO { get; set; }

        public string ORIGEM { get; set; }

        public bool SOMENTEPRIMEIRACOMPRA { get; set; }

        /// <summary>
        /// The minimum order value and both quantity limits are nullable, so a coupon may store
        /// none of them.
        /// </summary>
        public decimal? VALORMINIMOPEDIDO { get; set; }

        public int? QTDLIMITEGERAL { get; set; }

        public int? QTDLIMITECLIENTE { get; set; }

        public decimal DESCONTOVALOR { get; set; }

        public string DESCONTOTIPO { get; set; }

        [StringLength(60)]
        public string DESCRICAO { get; set; }

        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }

        public DateTime? DATADELETE { get; set; }

        public bool OCULTO { get; set; }

        public virtual ICollection<CUPOMPRODUTODETALHE> CUPOMPRODUTODETALHE { get; set; }

        public virtual ICollection<CUPOMAGENDA> CUPOMAGENDA { get; set; }

        public virtual ICollection<PEDIDOS> PEDIDOS { get; set; }

        public string APLICACAOTIPO { get; set; }

        public string CODIGOCUPOM { get; set; }
    }
}
