/*
 * Groups the messages found for one date range, whose bounds may be null.
 */
using System;
using System.Collections.Generic;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

public class PeriodoMensagem
{
    public Intervalo<DateTime?> Periodo { get; set; }

    public List<MensagemInfo> Mensagens { get; set; }
}
