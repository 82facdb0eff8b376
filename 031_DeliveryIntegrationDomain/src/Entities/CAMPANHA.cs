/*
 * Maps a CAMPANHA row keyed by CODIGO, with required text fields, two decimal PONTUACAO values and
 * an int VALIDADE. It also parents three child sets: CAMPANHACONTATO, CAMPANHAITENSCOMPRA and
 * CAMPANHAITENSTROCA.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.CAMPANHA")]
public class CAMPANHA
{
    /// <summary>
    /// Setting VERIFICACOMPLEMENTOS to "N" means a new instance saved without touching it stores
    /// "N" rather than null. When Entity Framework loads a row, it runs this constructor and then
    /// overwrites the value from the row.
    /// </summary>
    public CAMPANHA()
    {
        VERIFICACOMPLEMENTOS = "N";
        // Empty sets let code add children to a new CAMPANHA without a null check.
        CAMPANHACONTATO = new HashSet<CAMPANHACONTATO>();
        CAMPANHAITENSCOMPRA = new HashSet<CAMPANHAITENSCOMPRA>();
        CAMPANHAITENSTROCA = new HashSet<CAMPANHAITENSTROCA>();
    }

    [Key]
    public int CODIGO { get; set; }

    [Required]
    [StringLength(80)]
    public string NOME { get; set; }

    [Required]
    [StringLength(20)]
    public string TIPO { get; set; }

    public decimal PONTUACAOCOMPRA { get; set; }

    public decimal PONTUACAOTROCA { get; set; }

    [Required]
    [StringLength(40)]
    public string MOEDASINGULAR { get; set; }

    [Required]
    [StringLength(40)]
    public string MOEDAPLURAL { get; set; }

    [Required]
    [StringLength(20)]
    public string STATUS { get; set; }

    [StringLength(255)]
    public string OBSERVACAO { get; set; }

    public int VALIDADE { get; set; }

    public DateTime DATAINSERT { get; set; }

    public DateTime? DATAUPDATE { get; set; }

    public DateTime? DATADELETE { get; set; }

    public short? VERSAOREG { get; set; }

    public short? VERSAOSINC { get; set; }

    /// <summary>
    /// DATALIMITE and DATAEXPIRAR are nullable, while VALIDADE is a non-null int.
    /// </summary>
    public DateTime? DATALIMITE { get; set; }

    public DateTime? DATAEXPIRAR { get; set; }

    [StringLength(1)]
    public string VERIFICACOMPLEMENTOS { get; set; }

    public virtual ICollection<CAMPANHACONTATO> CAMPANHACONTATO { get; set; }

    public virtual ICollection<CAMPANHAITENSCOMPRA> CAMPANHAITENSCOMPRA { get; set; }

    public virtual ICollection<CAMPANHAITENSTROCA> CAMPANHAITENSTROCA { get; set; }
}
