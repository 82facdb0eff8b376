/*
 * Maps a LOG row recording a required reason of up to 300 characters and an operation time, linked
 * optionally to an order and an item and always to two user codes, with USUARIOS and USUARIOS1
 * navigations.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.LOG")]
    public class LOG
    {
        [Key]
        public int CODIGO { get; set; }

        /// <summary>
        /// Both codes are nullable, so an entry may refer to neither an order nor an item.
        /// </summary>
        public int? CODIGOPEDIDO { get; set; }

        public int? CODIGOITEMPEDIDO { get; set; }

        /// <summary>
        /// CODIGOUSUARIOLOGIN and CODIGOUSUARIOADMIN are non-nullable, so each entry must carry
        /// both; a new instance holds 0 in each until set.
        /// </summary>
        public int CODIGOUSUARIOLOGIN { get; set; }

        public int CODIGOUSUARIOADMIN { get; set; }

        [Required]
        [StringLength(300)]
        public string MOTIVO { get; set; }

        public DateTime? DATAHORAOPERACAO { get; set; }

        public virtual ITENSPEDIDO ITENSPEDIDO { get; set; }

        public virtual PEDIDOS PEDIDOS { get; set; }

        public virtual USUARIOS USUARIOS { get; set; }

        public virtual USUARIOS USUARIOS1 { get; set; }

        public LOG()
        {
        }
    }
}
