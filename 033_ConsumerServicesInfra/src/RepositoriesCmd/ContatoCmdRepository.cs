/*
 * Looks up the next contact code after a given one, for a contact type, with a single query from
 * ContatoQuery.
 */
using System.Data;
using System.Linq;
using Consumer.ServiceAbstractions.RepositoriesCmd;
using Consumer.Services.Infra.RepositoriesCmd.Queries;


namespace Consumer.Services.Infra.RepositoriesCmd
{
    public class ContatoCmdRepository
        : CmdRepositoryModel, IContatoCmdRepository
    {
        public ContatoCmdRepository(IDbConnection connection)
            : base(connection)
        {
        }

        public int? SelecionarProximoCodigo(int codAtual, string tipo)
        {
            var sqlCmd = ContatoQuery.CreateSelecaoProximoCodigo(codAtual, tipo);
            // Takes the first mapped value. With no matching row, FirstOrDefault on int? gives
            // null.
            return ExecutarSelectInterno(sqlCmd, Mapping.ContatoMap.MapProximoCodigo)
                .FirstOrDefault();
        }
    }
}
