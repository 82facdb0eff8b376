/*
 * Maps a CAIXA row keyed by CODIGO, linked to one USUARIOS through CODIGOUSUARIO and to many
 * CAIXAOPERACAO and PAGAMENTOS rows; the constructor starts both collections as empty sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.CAIXA")]
public class CAIXA
{
    public CAIXA()
    {
        CAIXAOPERACAO = new HashSet<CAIXAOPERACAO>();
        PAGAMENTOS = new HashSet<PAGAMENTOS>();
    }

    [Key]
    public int CODIGO { get; set; }

    public int CODIGOUSUARIO { get; set; }

    public DateTime DATAABERTURA { get; set; }

    /// <summary>
    /// DATAFECHAMENTO and SALDOFINAL are nullable, unlike DATAABERTURA and SALDOINICIAL, so a row
    /// can be saved with only its opening values.
    /// </summary>
    public DateTime? DATAFECHAMENTO { get; set; }

    public decimal SALDOINICIAL { get; set; }

    public decimal? SALDOFINAL { get; set; }

    [StringLength(255)]
    public string OBSERVACAO { get; set; }

    public short? VERSAOREG { get; set; }

    public short? VERSAOSINC { get; set; }

    public virtual USUARIOS USUARIOS { get; set; }

    public virtual ICollection<CAIXAOPERACAO> CAIXAOPERACAO { get; set; }

    public virtual ICollection<PAGAMENTOS> PAGAMENTOS { get; set; }
}
