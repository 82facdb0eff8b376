/*
 * Entity Framework mapping of the Firebird.ORIGEMMERCADORIA table, with a short key, a description
 * and a collection of CONFIGICMS started empty by the constructor.
 */
namespace CALVONO.Consumer.Data.Entities
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Firebird.ORIGEMMERCADORIA")]
    public class ORIGEMMERCADORIA
    {
        public ORIGEMMERCADORIA()
        {
            this.CONFIGICMS = new HashSet<CONFIGICMS>();
        }
    
        [Key]
        public short CODIGO { get; set; }
        [StringLength(255)]
        public string DESCRICAO { get; set; }
        /// <summary>
        /// Computed by the database: EF never writes this column and reads it back after inserts
        /// and updates.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [StringLength(265)]
        public string CODIGODESCRICAO { get; set; }
    
        public virtual ICollection<CONFIGICMS> CONFIGICMS { get; set; }
    }
}
