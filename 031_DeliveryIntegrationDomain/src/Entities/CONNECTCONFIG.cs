/*
 * Maps Firebird.CONNECTCONFIG, keyed by the string DATABASEID, with nullable timestamps and a
 * nullable VERSAOBASE.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.CONNECTCONFIG")]
    public partial class CONNECTCONFIG
    {
        /// <summary>
        /// Column Order is given even though DATABASEID is the only key, so it has no effect on key
        /// ordering.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [StringLength(255)]
        public string DATABASEID { get; set; }

        public DateTime? DATABASECREATION { get; set; }

        public DateTime? ULTIMASINCRONIZACAOCOMPLETA { get; set; }

        public DateTime? SINCRONIZACAOINICIADAEM { get; set; }

        public DateTime? SOLICITACAOEXCLUSAOEM { get; set; }

        public short? VERSAOBASE { get; set; }
    }
}
