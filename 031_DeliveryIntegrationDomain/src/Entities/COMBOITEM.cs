/*
 * Maps a COMBOITEM row owned by one PRODUTODETALHE, with a required NOME, an OBRIGATORIO flag and
 * a set of COMBOITEMOPCAO rows that the constructor starts empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace CALVONO.Consumer.Data.Entities;
[Table("COMBOITEM")]
public class COMBOITEM
{
    public COMBOITEM()
    {
        COMBOITEMOPCAO = new HashSet<COMBOITEMOPCAO>();
    }

    [Key]
    public int CODIGO { get; set; }

    /// <summary>
    /// CODIGOGUID has no length or Required attribute, so the mapping defaults decide its column
    /// size and nullability.
    /// </summary>
    public string CODIGOGUID { get; set; }

    public int CODIGOPRODUTODETALHE { get; set; }

    [Required]
    [StringLength(255)]
    public string NOME { get; set; }

    public bool OBRIGATORIO { get; set; }

    public DateTime DATAINSERT { get; set; }

    public DateTime? DATAUPDATE { get; set; }

    public DateTime? DATADELETE { get; set; }

    /// <summary>
    /// Because CODIGOPRODUTODETALHE, named by this ForeignKey, is a non-nullable int, the
    /// PRODUTODETALHE link is required.
    /// </summary>
    [ForeignKey("CODIGOPRODUTODETALHE")]
    public virtual PRODUTODETALHE PRODUTODETALHE{ get; set; }

    public virtual ICollection<COMBOITEMOPCAO> COMBOITEMOPCAO { get; set; }

}
