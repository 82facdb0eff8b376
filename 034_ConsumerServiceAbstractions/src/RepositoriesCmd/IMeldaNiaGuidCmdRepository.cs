/*
 * Exposes thirteen parameterless update methods, one for each entity named in the method, and each
 * returns int?. The interface sets no call order, so the caller decides any order across them.
 */
namespace Consumer.ServiceAbstractions.RepositoriesCmd
{
    public interface IMeldaNiaGuidCmdRepository
    {
        int? AtualizarGuidComboItem();

        int? AtualizarGuidComboItemOpcao();

        int? AtualizarGuidEtiquetas();

        int? AtualizarGuidTaxaEntrega();

        int? AtualizarGuidProdutos();

        int? AtualizarGuidProdutoDetalhe();

        int? AtualizarGuidProdutoDetalheComplemento();

        int? AtualizarGuidProdutoPersonalizado();

        int? AtualizarGuidProdutoTamanho();

        int? AtualizarGuidPromocao();

        int? AtualizarGuidWizard();

        int? AtualizarGuidWizardOpcoes();

        int? AtualizarGuidWizardPerguntas();
    }
}
