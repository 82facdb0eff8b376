/*
 * Maps a FORNECEDORES row holding names, phones, address, e-mail and document numbers as strings
 * capped by StringLength, plus version columns and the CONTASPAGAR rows tied to it. The
 * constructor fills CONTASPAGAR with an empty set, so a new instance can take entries at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities
{
    [Table("Firebird.FORNECEDORES")]
    public class FORNECEDORES
    {
        public FORNECEDORES()
        {
            CONTASPAGAR = new HashSet<CONTASPAGAR>();
        }

        [Key]
        public int CODIGO { get; set; }

        /// <summary>
        /// No property in this class is Required, so a row validates with every text column null;
        /// only text longer than a column's StringLength cap is rejected.
        /// </summary>
        [StringLength(80)]
        public string NOME { get; set; }

        [StringLength(80)]
        public string RAZAOSOCIAL { get; set; }

        [StringLength(15)]
        public string FONEPRINCIPAL { get; set; }

        [StringLength(15)]
        public string FONESECUNDARIO { get; set; }

        [StringLength(255)]
        public string ENDERECO { get; set; }

        [StringLength(60)]
        public string NUMERO { get; set; }

        [StringLength(60)]
        public string COMPLEMENTO { get; set; }

        [StringLength(60)]
        public string BAIRRO { get; set; }

        [StringLength(60)]
        public string CIDADE { get; set; }

        [StringLength(9)]
        public string CEP { get; set; }

        [StringLength(2)]
        public string UF { get; set; }

        [StringLength(80)]
        public string EMAIL { get; set; }

        [StringLength(18)]
        public string CNPJOUCPF { get; set; }

        [StringLength(20)]
        public string RGOUIE { get; set; }

        /// <summary>
        /// The column type is date, so the database column keeps no time-of-day part set here.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime? DATADELETE { get; set; }

        public short? VERSAOREG { get; set; }

        public short? VERSAOSINC { get; set; }

        public virtual ICollection<CONTASPAGAR> CONTASPAGAR { get; set; }
    }
}
