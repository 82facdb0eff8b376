/*
 * One point of a send-versus-order series: a date with its send count and order count.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Crm.Dashboard;

public class EnvioConversaoModel
{
    public DateTime Data { get; set; }
    public int NumeroEnvios { get; set; }
    public int NumeroPedidos { get; set; }
}
