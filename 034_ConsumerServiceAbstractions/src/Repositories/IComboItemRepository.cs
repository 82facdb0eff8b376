/*
 * Adds one query to the int-keyed COMBOITEM CRUD contract, listing the rows for one combo
 * product-detail code.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IComboItemRepository : ICrudRepository<COMBOITEM, int>
    {
        IEnumerable<COMBOITEM> ListarItensCombo(int codProdutoDetalheCombo);
    }
}
