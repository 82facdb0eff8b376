/*
 * Maps a CFOP row keyed by a short CODIGO, with a description, a computed text column and sets of
 * CONFIGICMS and PRODUTOS rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace CALVONO.Consumer.Data.Entities;
[Table("Firebird.CFOP")]
public class CFOP
{
    public CFOP()
    {
        CONFIGICMS = new HashSet<CONFIGICMS>();
        PRODUTOS = new HashSet<PRODUTOS>();
    }

    [Key]
    public short CODIGO { get; set; }

    [StringLength(255)]
    public string DESCRICAO { get; set; }

    /// <summary>
    /// Computed means Entity Framework leaves CODIGODESCRICAO out of inserts and updates and reads
    /// it back from the database after saving.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
    [StringLength(265)]
    public string CODIGODESCRICAO { get; set; }

    public virtual ICollection<CONFIGICMS> CONFIGICMS { get; set; }

    public virtual ICollection<PRODUTOS> PRODUTOS { get; set; }
}
