/*
 * Int-keyed FORMAPAGAMENTOPRAZO contract with one listing per payment-form code, passed as
 * codcodFormaPagamento.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IFormaPagamentoPrazoRepository : ICrudRepository<FORMAPAGAMENTOPRAZO, int>
    {
        IEnumerable<FORMAPAGAMENTOPRAZO> ListarAtivasPorForma(int codcodFormaPagamento);
    }
}
