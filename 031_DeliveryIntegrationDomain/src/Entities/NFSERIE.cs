/*
 * Maps a SERIE and NUMERO pair for one station and document model, under an int key. CODIGOESTACAO
 * is a short foreign key to ESTACAO.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.NFSERIE")]
public class NFSERIE
{
    [Key]
    public int CODIGO { get; set; }

    public short CODIGOESTACAO { get; set; }

    public short MODELODOCUMENTOFISCAL { get; set; }

    public short SERIE { get; set; }

    public int NUMERO { get; set; }

    [ForeignKey("CODIGOESTACAO")]
    public virtual ESTACAO ESTACAO { get; set; }
}
