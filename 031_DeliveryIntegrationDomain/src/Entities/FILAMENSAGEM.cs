/*
 * Maps one queued message with a string ID, insertion time, pickup number, name, optional tag,
 * body, optional expiry and note.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.FILAMENSAGEM")]
    public class FILAMENSAGEM
    {
        public FILAMENSAGEM()
        {
        }

        /// <summary>
        /// A limit of 36 characters matches a GUID in hyphenated text form. Nothing here generates
        /// the string key, so the caller must set it before insert.
        /// </summary>
        [Key]
        [StringLength(36)]
        public string ID { get; set; }

        public DateTime INSERIDAEM { get; set; }

        public int NUMERORETIRADA { get; set; }

        [Required]
        [StringLength(255)]
        public string NOME { get; set; }

        [StringLength(255)]
        public string TAG { get; set; }

        public string MENSAGEM { get; set; }

        public DateTime? EXPIRAEM { get; set; }

        public string OBSERVACAO { get; set; }
    }
}
