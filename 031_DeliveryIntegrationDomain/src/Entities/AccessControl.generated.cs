/*
 * Entity Framework mapping of one row of the Firebird.LOGALTERACAO table, with one navigation to
 * USUARIOS; the StringLength attributes set both the column sizes and the longest values
 * validation will accept.
 */
using System.Collections.Generic;
namespace CALVONO.Consumer.Data.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Firebird.LOGALTERACAO")]
    public class LOGALTERACAO
    {
        /// <summary>
        /// Single int key with no DatabaseGenerated option, so by convention EF treats its value as
        /// generated by the store on insert.
        /// </summary>
        [Key]
        public int CODIGO { get; set; }
        public Nullable<int> CODIGOUSUARIO { get; set; }
        [StringLength(100)]
        public string MODULO { get; set; }
        [StringLength(100)]
        public string CLASSE { get; set; }
        public Nullable<int> CODIGOITEM { get; set; }
        [StringLength(250)]
        public string NOMEITEM { get; set; }
        [StringLength(100)]
        public string CAMPO { get; set; }
        [StringLength(250)]
        public string VALORANTIGO { get; set; }
        [StringLength(250)]
        public string VALORNOVO { get; set; }
        public Nullable<System.DateTime> DATAHORA { get; set; }
    
        public virtual USUARIOS USUARIOS { get; set; }
    }
}
