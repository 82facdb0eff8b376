/*
 * Maps an IFOODPEDIDO row keyed by a string order code, holding status text, a JSON payload and an
 * optional CODIGOPEDIDOCONSUMER, with IFOODPEDIDOITENS and IFOODPEDIDOEVENTO children and a
 * PEDIDOS navigation. The constructor creates both child collections empty, so items and events
 * can be added to a new instance directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.IFOODPEDIDO")]
    public class IFOODPEDIDO
    {
        public IFOODPEDIDO()
        {
            IFOODPEDIDOITENS = new HashSet<IFOODPEDIDOITENS>();
            IFOODPEDIDOEVENTO = new HashSet<IFOODPEDIDOEVENTO>();
        }

        /// <summary>
        /// The key is a caller-supplied string of up to 255 characters; IFOODPEDIDOITENS and
        /// IFOODPEDIDOEVENTO carry a column of the same name and cap.
        /// </summary>
        [Key]
        [StringLength(255)]
        public string CODIGOPEDIDOIFOOD { get; set; }

        /// <summary>
        /// Nullable, so the row can be stored before this code is known.
        /// </summary>
        public int? CODIGOPEDIDOCONSUMER { get; set; }

        [StringLength(255)]
        public string STATUS { get; set; }

        public string JSON { get; set; }

        [StringLength(50)]
        public string STATUSITENS { get; set; }

        [StringLength(255)]
        public string OBSERVACOES { get; set; }

        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }

        public DateTime? DATADELETE { get; set; }

        public string CANCELAMENTOSTATUS { get; set; }

        public virtual ICollection<IFOODPEDIDOITENS> IFOODPEDIDOITENS { get; set; }

        public virtual ICollection<IFOODPEDIDOEVENTO> IFOODPEDIDOEVENTO { get; set; }
        public virtual PEDIDOS PEDIDOS { get; set; }
    }
}
