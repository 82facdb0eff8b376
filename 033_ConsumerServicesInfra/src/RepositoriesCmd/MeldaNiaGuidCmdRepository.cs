/*
 * Each public method takes one update command from the matching MeldaNiaGuidQuery factory and runs
 * it through the inherited ExecutarUpdateInterno, returning its affected-row count unchanged. The
 * methods share only the base class connection, take no input and can be called in any order. Each
 * call opens the connection if needed and closes it again if it opened it.
 */
using Consumer.ServiceAbstractions.RepositoriesCmd;
using Consumer.Services.Infra.RepositoriesCmd.Queries;
using FirebirdSql.Data.FirebirdClient;
using System.Data;

namespace Consumer.Services.Infra.RepositoriesCmd
{
    /// <summary>
    /// Repositório para a entidade <see cref="MeldaNiaGuid" />.
    /// </summary>
    public class MeldaNiaGuidCmdRepository
        : CmdRepositoryModel, IMeldaNiaGuidCmdRepository
    {
        /// <summary>
        /// Inicia uma nova instância de <see cref="MeldaNiaGuidCmdRepository" />.
        /// </summary>
        /// <param name="connection">Conexão com o banco de dados.</param>
        public MeldaNiaGuidCmdRepository(IDbConnection connection)
            : base(connection)
        {
        }


        /// <inheritdoc />
        public int? AtualizarGuidComboItem()
        {
            // The query factory supplies the SQL text and parameters; this class passes them
            // through untouched.
            var cmdUpdate = MeldaNiaGuidQuery.CriarAtualizacaoGuidComboItem();
            // A null result means the base class found the connection still not open and logged
            // the error; zero means the command ran but matched no rows. Other database exceptions
            // are not caught and reach the caller.
            return ExecutarUpdateInterno(cmdUpdate);
        }

        /// <inheritdoc />
        public int? AtualizarGuidComboItemOpcao()
        {
            var cmdUpdate = MeldaNiaGuidQuery.CriarAtualizacaoGuidComboItemOpcao();
            return ExecutarUpdateInterno(cmdUpdate);
        }

        /// <inheritdoc />
        public int? AtualizarGuidEtiquetas()
        {
            // The public name is plural (Etiquetas) but the factory method is singular (Etiqueta),
            // so search by the factory name when tracing the SQL.
            var cmdUpdate = MeldaNiaGuidQuery.CriarAtualizacaoGuidEtiqueta();
            return ExecutarUpdateInterno(cmdUpdate);
        }

        /// <inheritdoc />
        public int? AtualizarGuidProdutos()
        {
            var cmdUpdate = MeldaNiaGuidQuery.CriarAtualizacaoGuidProdutos();
            return ExecutarUpdateInterno(cmdUpdate);
        }

        /// <inheritdoc />
        public int? AtualizarGuidProdutoDetalhe()
        {
            // Same null-or-count contract as AtualizarGuidComboItem applies to every method below.
            var cmdUpdate = MeldaNiaGuidQuery.CriarAtualizacaoGuidProdutoDetalhe();
            return ExecutarUpdateInterno(cmdUpdate);
        }

        /// <inheritdoc />
        public int? AtualizarGuidProdutoDetalheComplemento()
        {
            var cmdUpdate = MeldaNiaGuidQuery.CriarAtualizacaoGuidProdutoDetalheComplemento();
            return ExecutarUpdateInterno(cmdUpdate);
        }

        /// <inheritdoc />
        public int? AtualizarGuidProdutoPersonalizado()
        {
            var cmdUpdate = MeldaNiaGuidQuery.CriarAtualizacaoGuidProdutoPersonalizado();
            return ExecutarUpdateInterno(cmdUpdate);
        }

        /// <inheritdoc />
        public int? AtualizarGuidProdutoTamanho()
        {
            var cmdUpdate = MeldaNiaGuidQuery.CriarAtualizacaoGuidProdutoTamanho();
            return ExecutarUpdateInterno(cmdUpdate);
        }

        /// <inheritdoc />
        public int? AtualizarGuidPromocao()
        {
            var cmdUpdate = MeldaNiaGuidQuery.CriarAtualizacaoGuidPromocao();
            return ExecutarUpdateInterno(cmdUpdate);
        }

        /// <inheritdoc />
        public int? AtualizarGuidTaxaEntrega()
        {
            var cmdUpdate = MeldaNiaGuidQuery.CriarAtualizacaoGuidTaxaEntrega();
            return ExecutarUpdateInterno(cmdUpdate);
        }

        /// <inheritdoc />
        public int? AtualizarGuidWizard()
        {
            var cmdUpdate = MeldaNiaGuidQuery.CriarAtualizacaoGuidWizard();
            return ExecutarUpdateInterno(cmdUpdate);
        }

        /// <inheritdoc />
        public int? AtualizarGuidWizardOpcoes()
        {
            // The plural public name maps to the singular factory CriarAtualizacaoGuidWizardOpcao.
            var cmdUpdate = MeldaNiaGuidQuery.CriarAtualizacaoGuidWizardOpcao();
            return ExecutarUpdateInterno(cmdUpdate);
        }

        /// <inheritdoc />
        public int? AtualizarGuidWizardPerguntas()
        {
            // The plural public name maps to the singular factory
            // CriarAtualizacaoGuidWizardPergunta.
            var cmdUpdate = MeldaNiaGuidQuery.CriarAtualizacaoGuidWizardPergunta();
            return ExecutarUpdateInterno(cmdUpdate);
        }
    }
}
