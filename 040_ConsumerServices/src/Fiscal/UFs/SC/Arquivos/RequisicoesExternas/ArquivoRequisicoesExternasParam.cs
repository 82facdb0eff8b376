/*
 * Input for ArquivoRequisicoesExternasService: the order date range and the version written into
 * the W3 record.
 */
using CALVONO.Common;
using System;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.RequisicoesExternas
{
    public class ArquivoRequisicoesExternasParam
    {
        public Intervalo<DateTime> Periodo { get; set; }
        public Version Versao { get; set; }
    }
}
