/*
 * PAGAMENTOS repository that adds a listing of payment rows for a local order id.
 */
using System.Collections.Generic;
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IPagamentoRepositorio : IBaseRepositorio<PAGAMENTOS>
    {
        IEnumerable<PAGAMENTOS> SelecionarPorPedido(int localOrderId);
    }
}
