/*
 * Records a stock entry for a product: its quantity, barcode, note, entry date and optional user,
 * with navigations to the product and the user.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{

    [Table("Firebird.ESTOQUE")]
    public class ESTOQUE
    {
        [Key]
        public int CODIGO { get; set; }

        public int CODIGOPRODUTO { get; set; }
        public DateTime DATACADASTRO { get; set; }
        public int QUANTIDADE { get; set; }

        /// <summary>
        /// Both text fields are required, so even an entry that has no note needs a non-null
        /// OBSERVACAO.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string CODIGOBARRAS { get; set; }

        [Required]
        [StringLength(30)]
        public string OBSERVACAO { get; set; }

        public int? CODIGOUSUARIO { get; set; }

        public virtual PRODUTOS PRODUTOS { get; set; }

        public virtual USUARIOS USUARIOS { get; set; }
    }
}
