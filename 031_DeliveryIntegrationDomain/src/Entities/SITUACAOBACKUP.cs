/*
 * Holds backup status in rows: the last attempt and last success times, the error count since that
 * success, the last result, file and response message, and when an email was last sent.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.SITUACAOBACKUP")]
    public class SITUACAOBACKUP
    {
        /// <summary>
        /// The key is not generated by the database, so callers set CODIGO themselves before
        /// insert.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CODIGO { get; set; }
        public DateTime? ULTIMATENTATIVAEM { get; set; }
        public DateTime? ULTIMOSUCESSOEM { get; set; }
        public int? NUMEROERROSPOSULTIMOSUCESSO { get; set; }
        [StringLength(50)]
        public string RESULTADOULTIMATENTATIVA { get; set; }
        [StringLength(255)]
        public string ULTIMOARQUIVOSUCESSO { get; set; }
        [StringLength(255)]
        public string ULTIMAMENSAGEMRESPOSTA { get; set; }
        public DateTime? ULTIMOEMAILENVIADOEM { get; set; }
        public DateTime? VERSAOREG { get; set; }
        public DateTime? VERSAOSINC { get; set; }
    }
}
