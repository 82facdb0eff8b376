/*
 * Parameters for the send-conversion series: a start date and a day count. Because the count is a
 * byte, it ranges from 0 to 255.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Crm.Dashboard;

public class EnvioConversaoParam
{
    public DateTime InicioEm { get; set; }
    /// <summary>
    /// Default é 7
    /// </summary>
    public byte DiasValidade { get; set; } = 7;
}
