using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities {
    /// <summary>
    /// Maps to the ACESSO table in the Firebird schema. USUARIO and PERMISSAO hold the foreign key
    /// values, and the two virtual members are their navigation properties.
    /// </summary>
    [Table("Firebird.ACESSO")]
    public class ACESSO {
        [Key]
        public int CODIGO { get; set; }
        public int USUARIO { get; set; }
        public int PERMISSAO { get; set; }
        /// <summary>
        /// The navigation property is named PERMISSAO1 because a member of a class cannot share the
        /// name PERMISSAO with the key column property above.
        /// </summary>
        public virtual PERMISSAO PERMISSAO1 { get; set; }
        public virtual USUARIOS USUARIOS { get; set; }
    }
}
namespace CALVONO.Consumer.Data.Entities {
    [Table("Firebird.ACESSOSERVIDOR")]
    public class ACESSOSERVIDOR {
        [Key]
        public int CODIGO { get; set; }

        /// <summary>
        /// Required and StringLength(255) are checked by validation and shape the column
        /// definition. CLIENTE must be non-null and at most 255 characters.
        /// </summary>
        [Required]
        [StringLength(255)]
        public string CLIENTE { get; set; }
        /// <summary>
        /// Non-nullable DateTime, so a row that is never assigned a value carries
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DATACADASTRO { get; set; }
        public DateTime ULTIMOACESSO { get; set; }
    }
}
