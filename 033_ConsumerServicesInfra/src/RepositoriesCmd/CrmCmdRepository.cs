/*
 * Runs CRM selections: a campaign summary, send and order figures for a date range, conversion
 * data from a start date, and a client's campaigns filtered by status. Each method builds its SQL
 * with CrmQuery and turns the rows into results with the matching CrmMap function. The query runs
 * through the inherited ExecutarSelectInterno on the connection given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Consumer.ServiceAbstractions.RepositoriesCmd;
using Consumer.ServiceAbstractions.RepositoriesCmd.CrmCmd;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.ServiceAbstractions.Services.Crm.Campanhas;
using Consumer.Services.Infra.RepositoriesCmd.Mapping;
using Consumer.Services.Infra.RepositoriesCmd.Queries;


namespace Consumer.Services.Infra.RepositoriesCmd
{
    public class CrmCmdRepository
        : CmdRepositoryModel, ICrmCmdRepository
    {
        public CrmCmdRepository(IDbConnection connection)
            : base(connection)
        {
        }

        public ResumoCampanha SelecionarResumoCampanha(int codCampanha)
        {
            var sqlCmd = CrmQuery.CreateSelecaoResumoCampanha(codCampanha);
            // Single-result lookups in this class return the first mapped row, or null when
            // nothing matches.
            return ExecutarSelectInterno(sqlCmd, CrmMap.MapToResumoCampanha)
                .FirstOrDefault();
        }

        public InfoCampanhaEnvio SelecionarInfoCampanhaEnvio(CALVONO.Common.Intervalo<DateTime> periodo)
        {
            // The interval is split into Inicio and Termino, which the query builder takes as
            // separate bounds.
            var sqlCmd = CrmQuery.CreateSelecaoInfoCampanhaEnvio(periodo.Inicio, periodo.Termino);
            return ExecutarSelectInterno(sqlCmd, CrmMap.MapToCampanhaEnvio)
                .FirstOrDefault();
        }

        public InfoCampanhaPedido SelecionarInfoCampanhaPedido(CALVONO.Common.Intervalo<DateTime> periodo)
        {
            var sqlCmd = CrmQuery.CreateSelecaoInfoCampanhaPedido(periodo.Inicio, periodo.Termino);
            return ExecutarSelectInterno(sqlCmd, CrmMap.MapToCampanhaPedido)
                .FirstOrDefault();
        }

        public IEnumerable<InfoConversaoData> SelecionarConversaoPeriodo(DateTime inicioEm, byte diasValidade)
        {
            var sqlCmd = CrmQuery.CreateSelecaoInfoCampanhaData(inicioEm, diasValidade);
            // Multi-row lookups return every mapped row, not just the first.
            return ExecutarSelectInterno(sqlCmd, CrmMap.MapToCampanhaData);
        }

        public IEnumerable<KeyValuePair<int, string>> SelecionarCampanhaCliente(int codCliente, short[] statusCampanha)
        {
            // The status code array passes unchanged to the query builder, together with the
            // client code.
            var sqlCmd = CrmQuery.CreateSelecaoCampanhaCliente(codCliente, statusCampanha);
            return ExecutarSelectInterno(sqlCmd, CrmMap.MapToCampanhaKV);
        }
    }
}
