/*
 * Maps a GRUPOENTREGA row that holds PEDIDOGRUPOENTREGA entries, started as an empty set by the
 * constructor, with insert, update and delete times and a USUARIOS navigation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.GRUPOENTREGA")]
    public class GRUPOENTREGA
    {
        public GRUPOENTREGA()
        {
            PEDIDOGRUPOENTREGA = new HashSet<PEDIDOGRUPOENTREGA>();
        }

        [Key]
        public int CODIGO { get; set; }

        /// <summary>
        /// Nullable, so a group can be stored without a user code.
        /// </summary>
        public int? CODIGOUSUARIO { get; set; }

        public DateTime DATAINSERT { get; set; }

        public DateTime? DATAUPDATE { get; set; }

        public DateTime? DATADELETE { get; set; }

        public virtual USUARIOS USUARIOS { get; set; }

        public virtual ICollection<PEDIDOGRUPOENTREGA> PEDIDOGRUPOENTREGA { get; set; }
    }
}
