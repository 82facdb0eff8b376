/*
 * Holds the date-time range that LogGeralService.Pesquisar filters on, with both ends inclusive.
 */
using CALVONO.Common;
using System;

namespace Consumer.Services.Geral
{
    public class LogGeralPesquisaParam
    {
        public Intervalo<DateTime> Periodo { get; set; }
    }
}
