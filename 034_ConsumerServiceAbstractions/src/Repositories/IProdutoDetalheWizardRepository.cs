/*
 * Int-keyed PRODUTODETALHEWIZARD contract with a bool check and a code listing, both taking one
 * product-detail code.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IProdutoDetalheWizardRepository : ICrudRepository<PRODUTODETALHEWIZARD, int>
    {
        bool VerificarPerguntasAtivas(int codProdutoDetalhe);
        IEnumerable<int> ListarCodigoPerguntasAtivas(int codProdutoDetalhe);
    }
}
