/*
 * Builds CRM campaign result objects from data reader rows: per-campaign send totals, send and
 * order summaries, per-date conversion figures, and code-name pairs. RC is an alias for
 * CALVONO.Common.Helper, which does every numeric and date conversion here. Unlike ConsolidadoMap,
 * none of these mappers tests for DBNull first, so any NULL goes straight to the RC conversion.
 */
using System.Collections.Generic;
using System.Data;
using Consumer.ServiceAbstractions.Services.Crm.Campanhas;

using Consumer.ServiceAbstractions.RepositoriesCmd.CrmCmd;

using RC = CALVONO.Common.Helper;

namespace Consumer.Services.Infra.RepositoriesCmd.Mapping
{
    public static class CrmMap
    {
        public static ResumoCampanha MapToResumoCampanha(IDataReader reader)
        {
            return new ResumoCampanha
            {
                CodigoCampanha = RC.ToInt32(reader["CODIGOCRMCAMPANHA"]),
                Total = RC.ToInt32(reader["QtdTotal"]),
                Enviado = RC.ToInt32(reader["QtdEnviado"]),
                Enviar = RC.ToInt32(reader["QtdEnviar"])
            };
        }

        /// <summary>
        /// QtdCliente fills NumeroClientes here, as it does in the two order mappers below.
        /// </summary>
        public static InfoCampanhaEnvio MapToCampanhaEnvio(IDataReader reader)
        {
            return new InfoCampanhaEnvio
            {
                NumeroCampanhas = RC.ToInt32(reader["QtdCampanha"]),
                NumeroSegmentos = RC.ToInt32(reader["QtdSegmento"]),
                NumeroClientes = RC.ToInt32(reader["QtdCliente"])
            };
        }

        /// <summary>
        /// Shares QtdCliente, QtdPedido and SomaValor with MapToCampanhaData, so both read rows of
        /// the same column shape, this one without DataEnvio and QtdEnvio.
        /// </summary>
        public static InfoCampanhaPedido MapToCampanhaPedido(IDataReader reader)
        {
            return new InfoCampanhaPedido
            {
                NumeroClientes = RC.ToInt32(reader["QtdCliente"]),
                NumeroPedidos = RC.ToInt32(reader["QtdPedido"]),
                SomaValorTotal = RC.ToDecimal(reader["SomaValor"])
            };
        }

        /// <summary>
        /// Yields one object per row, keyed by DataEnvio, with the send counts next to order counts
        /// and the summed value.
        /// </summary>
        public static InfoConversaoData MapToCampanhaData(IDataReader reader)
        {
            return new InfoConversaoData
            {
                DataEnvio = RC.ToDateTime(reader["DataEnvio"]),
                NumeroClientes = RC.ToInt32(reader["QtdCliente"]),
                NumeroEnvios = RC.ToInt32(reader["QtdEnvio"]),
                NumeroPedidos = RC.ToInt32(reader["QtdPedido"]),
                SomaValorTotal = RC.ToDecimal(reader["SomaValor"])
            };
        }

        /// <summary>
        /// Nome is read with ToString, so a NULL name becomes an empty string rather than null.
        /// </summary>
        public static KeyValuePair<int, string> MapToCampanhaKV(IDataReader reader)
        {
            int key = RC.ToInt32(reader["Codigo"]);
            string value = reader["Nome"].ToString();
            return new KeyValuePair<int, string>(key, value);
        }
    }
}
