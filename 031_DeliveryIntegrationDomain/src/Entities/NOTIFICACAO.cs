/*
 * Holds a notification with its insert time and an optional EXPIRAEM. It starts with an empty set
 * of NOTIFICACAOLEITURA rows, which point back through CODIGONOTIFICACAO.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CALVONO.Consumer.Data.Entities;

[Table("Firebird.NOTIFICACAO")]
public class NOTIFICACAO
{
    public NOTIFICACAO()
    {
        NOTIFICACAOLEITURA = new HashSet<NOTIFICACAOLEITURA>();
    }

    [Key]
    public int CODIGO { get; set; }

    public DateTime INSERIDAEM { get; set; }

    public DateTime? EXPIRAEM { get; set; }

    public virtual ICollection<NOTIFICACAOLEITURA> NOTIFICACAOLEITURA { get; set; }
}
