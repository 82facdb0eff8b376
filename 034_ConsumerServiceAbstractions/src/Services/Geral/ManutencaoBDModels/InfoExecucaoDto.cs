/*
 * Optional dates of the latest history entry and of the first and last orders.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Geral.ManutencaoBDModels;

public class InfoExecucaoDto
{
    public DateTime? UltimoHistorico { get; set; }

    public DateTime? PrimeiraDataPedido { get; set; }

    public DateTime? UltimaDataPedido { get; set; }
}
