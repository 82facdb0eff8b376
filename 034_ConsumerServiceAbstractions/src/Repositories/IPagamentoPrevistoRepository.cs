/*
 * Int-keyed PAGAMENTOSPREVISTOS contract listing by order code, with a bool flag named
 * apenasNaoEfetivados.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IPagamentoPrevistoRepository : ICrudRepository<PAGAMENTOSPREVISTOS, int>
    {
        IEnumerable<PAGAMENTOSPREVISTOS> ListarPedido(int codPedido, bool apenasNaoEfetivados);
    }
}
