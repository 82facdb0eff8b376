/*
 * Int-keyed CONTACORRENTE contract adding queries by order code and by client code.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IContaCorrenteRepository : ICrudRepository<CONTACORRENTE, int>
    {
        IEnumerable<CONTACORRENTE> ListarPorPedido(int codPedido);
        /// <summary>
        /// Both single-row selectors return one CONTACORRENTE; they differ only in whether an order
        /// code or a client code is passed.
        /// </summary>
        CONTACORRENTE SelecionarUltimoPedido(int codPedido);
        CONTACORRENTE SelecionarUltimoCliente(int codCliente);
    }
}
