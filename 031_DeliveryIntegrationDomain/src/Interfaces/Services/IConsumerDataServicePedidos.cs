using DeliveryIntegration.Domain.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    /// <summary>
    /// Contract for reading orders from the platform over a date range.
    /// </summary>
    public interface IConsumerDataServicePedidos
    {
        /// <summary>
        /// Consultar os pedidos que ocorreram no período informado em relação ao pedido.
        /// </summary>
        /// <param name="merchantId">Identificador do restaurante com base na API do Ifood</param>
        /// <param name="dataInicio">Data início do período</param>
        /// <param name="dataFim">Data fim do período</param>
        Task<(string accessToken, IList<PedidosConsumerModel> Pedidos)> ObterPedidosPorPeriodo(string merchantId,
            DateTime dataInicio, DateTime dataFim);
    }
}
