/*
 * Parameter and result types for the campaign summary. The parameter carries one
 * Intervalo<DateTime>, and the result holds stored counts and a decimal revenue total.
 */
using System;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Crm.Dashboard;

public class ResumoCampanhaParam
{
    public Intervalo<DateTime> Invervalo { get; set; }
}

public class ResumoCampanhaModel
{
    public int CampanhasAtivas { get; set; }
    public int NumeroSegmentos { get; set; }
    public int ClientesImpactados { get; set; }
    public int NumeroPedidos { get; set; }
    public decimal ValorFaturamento { get; set; }
}
