/*
 * Maps Firebird.CONNECTLOG entries keyed by an int CODIGO, each with a TIPO, an OBSERVACAO of up
 * to 255 characters, a timestamp and an optional link to a USUARIOS row.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.CONNECTLOG")]
    public partial class CONNECTLOG
    {
        [Key]
        public int CODIGO { get; set; }

        public int? CODIGOUSUARIO { get; set; }

        [StringLength(100)]
        public string TIPO { get; set; }

        [StringLength(255)]
        public string OBSERVACAO { get; set; }

        public DateTime? DATAHORA { get; set; }

        public virtual USUARIOS USUARIOS { get; set; }
    }
}
