/*
 * Maps one event of an IFOODPEDIDO, keyed by the order code plus DATAINSERT, with code,
 * correlation and id strings, an optional creation time, a machine string and an optional
 * collaborator contact.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.IFOODPEDIDOEVENTO")]
    public class IFOODPEDIDOEVENTO
    {
        [Key]
        [Column(Order = 0)]
        [StringLength(255)]
        public string CODIGOPEDIDOIFOOD { get; set; }

        public int? CODIGOCONTATOCOLABORADOR { get; set; }

        [StringLength(255)]
        public string MAQUINAID { get; set; }

        [StringLength(255)]
        public string CODE { get; set; }

        [StringLength(255)]
        public string CORRELATIONID { get; set; }

        /// <summary>
        /// ID is plain text here and takes no part in the key.
        /// </summary>
        [StringLength(255)]
        public string ID { get; set; }

        public DateTime? CREATEDAT { get; set; }

        /// <summary>
        /// As the second key part, DATAINSERT alone separates events of one order: two events for
        /// the same order stored with an identical DATAINSERT share a key, and the second insert
        /// conflicts.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }

        public DateTime? DATADELETE { get; set; }

        public virtual CONTATOS CONTATOS { get; set; }

        public virtual IFOODPEDIDO IFOODPEDIDO { get; set; }

        public IFOODPEDIDOEVENTO()
        {
        }
    }
}
