/*
 * Maps a HISTORICOCHAMADAS row keyed by NUMERO, DESCRICAO, CODIGOUSUARIO and DATACADASTRO in that
 * order, with an optional contact code and two CONTATOS navigations.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.HISTORICOCHAMADAS")]
    public class HISTORICOCHAMADAS
    {
        public int? CODIGOCONTATO { get; set; }

        [Key]
        [Column(Order = 0)]
        [StringLength(30)]
        public string NUMERO { get; set; }

        [Key]
        [Column(Order = 1)]
        [StringLength(50)]
        public string DESCRICAO { get; set; }

        /// <summary>
        /// DatabaseGeneratedOption.None means this key part comes from the caller and is never
        /// generated by the database.
        /// </summary>
        [Key]
        [Column(Order = 2)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CODIGOUSUARIO { get; set; }

        /// <summary>
        /// Two calls logged with the same number, description and user at the same DATACADASTRO
        /// produce the same key, so the second insert conflicts.
        /// </summary>
        [Key]
        [Column(Order = 3)]
        public DateTime DATACADASTRO { get; set; }

        public virtual CONTATOS CONTATOS { get; set; }

        public virtual CONTATOS CONTATOS1 { get; set; }

        public HISTORICOCHAMADAS()
        {
        }
    }
}
