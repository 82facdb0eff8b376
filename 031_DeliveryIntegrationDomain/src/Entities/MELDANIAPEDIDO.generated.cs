/*
 * Entity Framework mapping of one row of the Firebird.MELDANIAPEDIDO table, holding a text JSON
 * payload, status fields and insert, update and delete timestamps, with a navigation to PEDIDOS.
 */
using System.Collections.Generic;
namespace CALVONO.Consumer.Data.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Firebird.MELDANIAPEDIDO")]
    public class MELDANIAPEDIDO
    {
        /// <summary>
        /// The database never generates this key, so the caller must set CODIGOPEDIDOMELDANIA
        /// before adding a row.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public long CODIGOPEDIDOMELDANIA { get; set; }
        [Required]
        [StringLength(255)]
        public string GUIDPEDIDOMELDANIA { get; set; }
        public Nullable<int> CODIGOPEDIDOCONSUMER { get; set; }
        [StringLength(255)]
        public string STATUS { get; set; }
        /// <summary>
        /// No StringLength here, so the model puts no length limit on this column.
        /// </summary>
        public string JSON { get; set; }
        [StringLength(50)]
        public string STATUSITENS { get; set; }
        [StringLength(255)]
        public string OBSERVACOES { get; set; }
        public System.DateTime DATAINSERT { get; set; }
        public Nullable<System.DateTime> DATAUPDATE { get; set; }
        public Nullable<System.DateTime> DATADELETE { get; set; }
    
        public virtual PEDIDOS PEDIDOS { get; set; }
    }
}
