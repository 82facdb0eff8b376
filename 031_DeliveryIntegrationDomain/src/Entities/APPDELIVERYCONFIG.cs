/*
 * Maps one row per MAQUINAID, with two flags and insert, update and delete timestamps, to the
 * table named in the attribute.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.APPDELIVERYCONFIG")]
    public class APPDELIVERYCONFIG
    {
        /// <summary>
        /// The string key is not generated by the database, so set MAQUINAID before saving.
        /// </summary>
        [Key, StringLength(255)]
        public string MAQUINAID { get; set; }
        public bool ONLINE { get; set; }
        public bool INICIARONLINE { get; set; }
        public DateTime DATAINSERT { get; set; }
        public DateTime? DATAUPDATE { get; set; }
        public DateTime? DATADELETE { get; set; }
    }
}
