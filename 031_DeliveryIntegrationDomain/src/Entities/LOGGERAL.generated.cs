/*
 * Entity Framework mapping of one row of the Firebird.LOGGERAL table, keyed by a long, with an
 * optional link to USUARIOS.
 */
using System.Collections.Generic;
namespace CALVONO.Consumer.Data.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Firebird.LOGGERAL")]
    public class LOGGERAL
    {
        [Key]
        public long CODIGO { get; set; }
        public System.DateTime DATAHORAOPERACAO { get; set; }
        [Required]
        [StringLength(255)]
        public string ORIGEM { get; set; }
        [Required]
        public long CODIGOORIGEM { get; set; }
        public Nullable<int> CODIGOUSUARIOLOGIN { get; set; }
        [StringLength(300)]
        public string DESCRICAO { get; set; }

        /// <summary>
        /// Binds the navigation to the nullable CODIGOUSUARIOLOGIN, so the relationship is optional
        /// and a row may have no user.
        /// </summary>
        [ForeignKey("CODIGOUSUARIOLOGIN")]
        public virtual USUARIOS USUARIOS { get; set; }
    }
}
