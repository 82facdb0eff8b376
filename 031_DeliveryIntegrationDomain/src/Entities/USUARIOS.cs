/*
 * Maps a login row tied to one contact through CODIGOCONTATO. It holds a required TIPO, LOGIN,
 * SENHA and one-character ATIVO flag, an optional MEMORIZARSENHA flag, and nullable version
 * fields.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace CALVONO.Consumer.Data.Entities
{
    /// <summary>
    /// Unlike the other entity classes in this namespace, the table name carries no schema prefix.
    /// </summary>
    [Table("USUARIOS")]
    public class USUARIOS
    {
        public USUARIOS()
        {
        }
    
        [Key]
        public int CODIGO { get; set; }
        public int CODIGOCONTATO { get; set; }
        [Required]
        [StringLength(20)]
        public string TIPO { get; set; }
        [Required]
        [StringLength(20)]
        public string LOGIN { get; set; }
        [Required]
        [StringLength(100)]
        public string SENHA { get; set; }
        [Required]
        [StringLength(1)]
        public string ATIVO { get; set; }
        public Nullable<short> VERSAOREG { get; set; }
        public Nullable<short> VERSAOSINC { get; set; }

        [StringLength(1)]
        public string MEMORIZARSENHA { get; set; }

        /// <summary>
        /// Binds this navigation property to CODIGOCONTATO, so the contact is found through that
        /// integer column.
        /// </summary>
        [ForeignKey("CODIGOCONTATO")]
        public virtual CONTATOS CONTATOS { get; set; }
    }
}
