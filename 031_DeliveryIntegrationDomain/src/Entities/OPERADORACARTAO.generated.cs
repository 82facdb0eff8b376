/*
 * Entity Framework mapping of the OPERADORACARTAO table, the only table in this namespace mapped
 * without the Firebird prefix. It holds a short key, a required name of at most 255 characters and
 * a collection of FORMAPAGAMENTOPRAZO that the constructor starts empty.
 */
namespace CALVONO.Consumer.Data.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("OPERADORACARTAO")]
    public class OPERADORACARTAO
    {
        public OPERADORACARTAO()
        {
            this.FORMAPAGAMENTOPRAZO = new HashSet<FORMAPAGAMENTOPRAZO>();
        }
    
        [Key]
        public short CODIGO { get; set; }
        [Required]
        [StringLength(255)]
        public string NOME { get; set; }
        public int CODIGOFISCAL { get; set; }
        public Nullable<System.DateTime> DATADELETE { get; set; }
        public Nullable<short> VERSAOREG { get; set; }
        public Nullable<short> VERSAOSINC { get; set; }
    
        public virtual ICollection<FORMAPAGAMENTOPRAZO> FORMAPAGAMENTOPRAZO { get; set; }
    }
}
