/*
 * Maps a row tied to one NOTIFICACAO through the required CODIGONOTIFICACAO. CODIGOESTACAO and
 * CODIGOUSUARIO are nullable and have no navigation, so either may be absent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.NOTIFICACAOLEITURA")]
public class NOTIFICACAOLEITURA
{
    [Key]
    public int CODIGO { get; set; }

    public int CODIGONOTIFICACAO { get; set; }

    public short? CODIGOESTACAO { get; set; }

    public int? CODIGOUSUARIO { get; set; }

    public DateTime INSERIDAEM { get; set; }

    [ForeignKey("CODIGONOTIFICACAO")]
    public virtual NOTIFICACAO NOTIFICACAO { get; set; }
}
