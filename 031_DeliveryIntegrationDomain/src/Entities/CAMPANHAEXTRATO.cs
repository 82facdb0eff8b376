/*
 * Maps one entry under a CAMPANHACONTATO, recording a previous and a resulting balance with an
 * optional debit or credit. Each entry may also be tied to an ITENSPEDIDO and a PEDIDOS row
 * through nullable codes.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.CAMPANHAEXTRATO")]
public class CAMPANHAEXTRATO
{
    [Key]
    public int CODIGO { get; set; }

    public int CODIGOCAMPANHACONTATO { get; set; }

    public int? CODIGOITEMPEDIDO { get; set; }

    public decimal SALDOANTERIOR { get; set; }

    /// <summary>
    /// VALORDEBITO and VALORCREDITO are nullable while SALDOANTERIOR and SALDOAFINAL are not, so
    /// both balances must be set on every row.
    /// </summary>
    public decimal? VALORDEBITO { get; set; }

    public decimal? VALORCREDITO { get; set; }

    public decimal SALDOAFINAL { get; set; }

    [StringLength(255)]
    public string OBSERVACAO { get; set; }

    public DateTime DATAINSERT { get; set; }

    public DateTime? DATAUPDATE { get; set; }

    public DateTime? DATADELETE { get; set; }

    public short? VERSAOREG { get; set; }

    public short? VERSAOSINC { get; set; }

    public DateTime? DATAVALIDADE { get; set; }

    public int? CODIGOPEDIDO { get; set; }

    public virtual CAMPANHACONTATO CAMPANHACONTATO { get; set; }

    public virtual ITENSPEDIDO ITENSPEDIDO { get; set; }

    public virtual PEDIDOS PEDIDO { get; set; }
}
