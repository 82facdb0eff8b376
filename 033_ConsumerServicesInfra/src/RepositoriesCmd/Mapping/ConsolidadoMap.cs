/*
 * Maps aggregate order rows: the date of the latest order, and the order count, average ticket and
 * average days between orders. Each column is tested against DBNull before conversion, so a NULL
 * never reaches Helper and leaves the result at null or at the property's initial value.
 */
using Consumer.ServiceAbstractions.RepositoriesCmd.ConsolidadoCmd;
using CALVONO.Common.Extensions;
using System;
using System.Data;
using CALVONO.Common;

namespace Consumer.Services.Infra.RepositoriesCmd.Mapping
{
    public static class ConsolidadoMap
    {
        public static DateTime? MapToDataUltimoPedido(IDataReader reader)
        {
            DateTime? data = null;

            if (reader["UltimoPedidoEm"] != System.DBNull.Value)
            {
                data = Helper.ToDateTime(reader["UltimoPedidoEm"]);
            }

            return data;
        }

        public static InfoPedidoConsolidado MapToPedidoConsolidado(IDataReader reader)
        {
            var info = new InfoPedidoConsolidado();

            // A property whose column is NULL keeps whatever InfoPedidoConsolidado gives it on
            // construction.
            if (reader["QuantidadePedido"] != System.DBNull.Value)
                info.QuantidadePedido = Helper.ToInt32(reader["QuantidadePedido"]);

            if (reader["ValorTicketMedio"] != System.DBNull.Value)
                info.ValorTicketMedio = Helper.ToDecimal(reader["ValorTicketMedio"]).TruncarValor();

            if (reader["MediaDiasEntrePedido"] != System.DBNull.Value)
                info.MediaDiasEntrePedido = Helper.ToInt32(reader["MediaDiasEntrePedido"]);

            return info;
        }
    }
}
