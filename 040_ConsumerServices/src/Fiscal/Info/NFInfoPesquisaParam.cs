/*
 * Groups search inputs: a date field name with its period, and a content field name with its
 * value.
 */
using CALVONO.Common;
using System;

namespace Consumer.Services.Fiscal.Info
{
    public class NFInfoPesquisaParam
    {
        public string FiltroData { get; set; }
        public Intervalo<DateTime> Periodo { get; set; }
        public string FiltroConteudo { get; set; }
        public string Conteudo { get; set; }
    }
}
