/*
 * Maps one SOLICNFINFO row with ACAO, ATIVO, status, message and attempt columns. Of its three
 * note codes, only CODNFINFO has a navigation, to NFINFO.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.SOLICNFINFO")]
public class SOLICNFINFO
{
    [Key]
    public long CODIGO { get; set; }

    /// <summary>
    /// Nullable, so a row may exist with no linked NFINFO. CODNFCE and CODNFE below are plain
    /// values with no navigation.
    /// </summary>
    public long? CODNFINFO { get; set; }

    public long? CODNFCE { get; set; }

    public long? CODNFE { get; set; }

    public string ACAO { get; set; }

    public string ATIVO { get; set; }

    public int? CODIGOSTATUS { get; set; }

    public string MENSAGEM { get; set; }

    public short? NROTENTATIVA { get; set; }

    public DateTime INSERIDOEM { get; set; }

    public DateTime? PROCESSADOEM { get; set; }

    [ForeignKey("CODNFINFO")]
    public virtual NFINFO NFINFO { get; set; }
}
