/*
 * Maps a row tied by non-null codes to one CAIXA and one FORMASPAGAMENTO, with nullable amounts
 * and a required one-character TIPO.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.CAIXAOPERACAO")]
public class CAIXAOPERACAO
{
    [Key]
    public int CODIGO { get; set; }

    public int CODIGOCAIXA { get; set; }

    public int CODIGOFORMAPAGAMENTO { get; set; }

    public DateTime DATAOPERACAO { get; set; }

    /// <summary>
    /// VALORENTRADA and VALORSAIDA are both nullable, so either may be absent on a row.
    /// </summary>
    public decimal? VALORENTRADA { get; set; }

    public decimal? VALORSAIDA { get; set; }

    [Required]
    [StringLength(1)]
    public string TIPO { get; set; }

    [StringLength(200)]
    public string OBSERVACAO { get; set; }

    /// <summary>
    /// CODIGOCONTASPAGAR is nullable, unlike the other two link codes, so CONTASPAGAR may be
    /// absent.
    /// </summary>
    public int? CODIGOCONTASPAGAR { get; set; }

    public DateTime? DATAUPDATE { get; set; }

    public DateTime? DATADELETE { get; set; }

    public short? VERSAOREG { get; set; }

    public short? VERSAOSINC { get; set; }

    public virtual CAIXA CAIXA { get; set; }

    public virtual CONTASPAGAR CONTASPAGAR { get; set; }

    public virtual FORMASPAGAMENTO FORMASPAGAMENTO { get; set; }
}
