/*
 * Input for the sales file: the period, the version for Z3, and the document number passed to the
 * totals query.
 */
using CALVONO.Common;
using System;

namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.VendasCpfCnpj
{
    public class ArquivoVendaCpfCnpjParam
    {
        public Intervalo<DateTime> Periodo { get; set; }
        public Version Versao { get; set; }
        public string NroDocumento { get; set; }
    }
}
