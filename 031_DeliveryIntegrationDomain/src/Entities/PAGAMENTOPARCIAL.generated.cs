/*
 * Entity Framework mapping of the Firebird.PAGAMENTOPARCIAL table: each row holds a decimal VALOR
 * against a required CODIGOITEMPEDIDO and an optional CODIGOPAGAMENTO, with navigations to
 * ITENSPEDIDO and PAGAMENTOS and insert, update and delete timestamps.
 */
namespace CALVONO.Consumer.Data.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Firebird.PAGAMENTOPARCIAL")]
    public class PAGAMENTOPARCIAL
    {
        public PAGAMENTOPARCIAL()
        {
        }
    
        [Key]
        public int CODIGO { get; set; }
        public int CODIGOITEMPEDIDO { get; set; }
        public Nullable<int> CODIGOPAGAMENTO { get; set; }
        public decimal VALOR { get; set; }
        public System.DateTime DATAINSERT { get; set; }
        public Nullable<System.DateTime> DATAUPDATE { get; set; }
        public Nullable<System.DateTime> DATADELETE { get; set; }
    
        public virtual ITENSPEDIDO ITENSPEDIDO { get; set; }
        public virtual PAGAMENTOS PAGAMENTOS { get; set; }
    }
}
