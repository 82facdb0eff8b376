/*
 * Int-keyed COMBOITEMOPCAO contract with paired lookups: one pair is keyed by a combo
 * product-detail code and the other by a combo item code.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IComboItemOpcaoRepository : ICrudRepository<COMBOITEMOPCAO, int>
    {
        /// <summary>
        /// Both selectors take codProdutoDetalhe as their second key. They differ in the first key,
        /// which here is the combo product-detail code and below is codComboItem.
        /// </summary>
        COMBOITEMOPCAO SelecionarOpcaoCombo(int codProdutoDetalheCombo, int codProdutoDetalhe);
        COMBOITEMOPCAO SelecionarOpcaoComboPorItem(int codComboItem, int codProdutoDetalhe);
        /// <summary>
        /// Listing counterparts of the two selectors above, each taking only the first key.
        /// </summary>
        IEnumerable<COMBOITEMOPCAO> ListarOpcoesCombo(int codProdutoDetalheCombo);
        IEnumerable<COMBOITEMOPCAO> ListarOpcoesItem(int codComboItem);
    }
}
