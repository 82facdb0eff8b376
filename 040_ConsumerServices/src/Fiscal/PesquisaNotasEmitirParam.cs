using System;
using System.Data.SqlClient;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Filters for finding invoices to issue.
    /// </summary>
    public class PesquisaNotasEmitirParam
    {
        /// <summary>
        /// Período de data da emissão
        /// </summary>
        public Intervalo<DateTime?> Periodo { get; set; } = new Intervalo<DateTime?>();

        /// <summary>
        /// Qtde de registro que será trazido a consulta.
        /// </summary>
        public int Take { get; set; }
    }
}
