/*
 * Declares the PRODUTOPERSONALIZADO repository contract: generic CRUD with an int type argument,
 * plus one listing method that takes a bool somentePersonalizavel flag.
 */
using System.Collections.Generic;

using Consumer.Abstractions.Data.V2.Repositories.Crud;

using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IProdutoPersonalizadoRepository : ICrudRepository<PRODUTOPERSONALIZADO, int>
    {
        IEnumerable<PRODUTOPERSONALIZADO> ListarComTamanhoAtivo(bool somentePersonalizavel);
    }
}
