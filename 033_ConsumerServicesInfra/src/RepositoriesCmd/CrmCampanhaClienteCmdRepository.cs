using System.Data;
using Consumer.ServiceAbstractions.RepositoriesCmd;
using Consumer.Services.Infra.RepositoriesCmd.Queries;


namespace Consumer.Services.Infra.RepositoriesCmd
{
    public class CrmCampanhaClienteCmdRepository
        : CmdRepositoryModel, ICrmCampanhaClienteCmdRepository
    {
        public CrmCampanhaClienteCmdRepository(IDbConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Returns 1 when the link was created, 0 when it already existed, and null when the
        /// connection could not be opened.
        /// </summary>
        public int? SalvarCliente(int codCampanha, int codCliente)
        {
            var sqlCmd = CrmQuery.CreateInsercaoCampanhaCliente(codCampanha, codCliente);
            return ExecutarUpdateInterno(sqlCmd);
        }
    }
}
