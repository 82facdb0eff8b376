/*
 * Maps a line of an IFOODPEDIDO: name, external code, quantity, price, notes and status, with an
 * integer key, the order's string code, an optional link to a local ITENSPEDIDO and a link to a
 * parent line through CODIGOPAI. The constructor starts only IFOODPEDIDOITENS1 as an empty set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.IFOODPEDIDOITENS")]
    public class IFOODPEDIDOITENS
    {
        public IFOODPEDIDOITENS()
        {
            IFOODPEDIDOITENS1 = new HashSet<IFOODPEDIDOITENS>();
        }

        [Key]
        public int CODIGO { get; set; }

        /// <summary>
        /// Required with the same 255 cap as the IFOODPEDIDO key, so each line must carry its
        /// order's code.
        /// </summary>
        [Required]
        [StringLength(255)]
        public string CODIGOPEDIDOIFOOD { get; set; }

        /// <summary>
        /// Nullable, so a line may have no parent; the class pairs a single IFOODPEDIDOITENS2 with
        /// an IFOODPEDIDOITENS1 collection of its own type.
        /// </summary>
        public int? CODIGOPAI { get; set; }

        public int? CODIGOITEMPEDIDO { get; set; }

        [StringLength(50)]
        public string EXTERNALCODE { get; set; }

        [StringLength(255)]
        public string NAME { get; set; }

        /// <summary>
        /// Both nullable decimals, so a line can be stored without quantity or price.
        /// </summary>
        public decimal? QUANTITY { get; set; }

        public decimal? PRICE { get; set; }

        [StringLength(255)]
        public string OBSERVATIONS { get; set; }

        [StringLength(50)]
        public string STATUS { get; set; }

        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }

        public DateTime? DATADELETE { get; set; }

        public virtual IFOODPEDIDO IFOODPEDIDO { get; set; }

        public virtual ICollection<IFOODPEDIDOITENS> IFOODPEDIDOITENS1 { get; set; }

        public virtual IFOODPEDIDOITENS IFOODPEDIDOITENS2 { get; set; }

        public virtual ITENSPEDIDO ITENSPEDIDO { get; set; }
    }
}
