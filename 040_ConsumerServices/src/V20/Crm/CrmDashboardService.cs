/*
 * Builds CRM dashboard figures: a campaign summary for an interval and a list of conversion data
 * for a period. The summary merges order totals from a command query with counts of active
 * campaigns and non-deleted segments. Both methods read through the inherited Options units and
 * never throw; they log any exception and return it as an error response instead.
 */
using System;
using Consumer.CommonObjects.Responses;
using Consumer.Core;
using Consumer.ServiceAbstractions.RepositoriesCmd.CrmCmd;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Crm;
using Consumer.ServiceAbstractions.Services.Crm.Dashboard;
using Consumer.ServiceAbstractions.Services.Crm.StatusCampanha;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Crm
{
    public class CrmDashboardService : ServiceUnit, ICrmDashboardService
    {
        public SingleResponse<ResumoCampanhaModel> ResumirPeriodo(ResumoCampanhaParam param)
        {
            try
            {
                // Order figures for the interval supply three summary fields: clients, order count
                // and total value.
                var infoPedido = Options.CmdUnit.CrmCmd.SelecionarInfoCampanhaPedido(param.Invervalo);

                var filtroCampanhaAtiva = new EFSelectParam<CRMCAMPANHA>
                {
                    Filter = r => r.CODIGOCRMSTATUSCAMPANHA == (short)CampanhaStatus.Ativa
                };
                var numeroCampanhasAtivas = Options.Unit.CrmCampanha.Count(filtroCampanhaAtiva);

                var filtroSegmento = new EFSelectParam<CRMSEGMENTO>
                {
                    Filter = r => r.EXCLUIDOEM == null
                };
                var numeroSegmentos = Options.Unit.CrmSegmento.Count(filtroSegmento);

                var response = new ResumoCampanhaModel
                {
                    CampanhasAtivas = numeroCampanhasAtivas,
                    NumeroSegmentos = numeroSegmentos,
                    ClientesImpactados = infoPedido.NumeroClientes,
                    NumeroPedidos = infoPedido.NumeroPedidos,
                    ValorFaturamento = infoPedido.SomaValorTotal
                };

                return new SingleResponse<ResumoCampanhaModel>(response);
            }
            catch (ResponseException e)
            {
                // With a null Logger nothing is logged, but the caller still gets an error
                // response.
                Logger?.WriteException(e);
                // A ResponseException already carries a response, which is converted so its error
                // details reach the caller unchanged.
                return e.Response.ToSingleResponse<ResumoCampanhaModel>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new SingleResponse<ResumoCampanhaModel>(e);
            }
        }

        public ListResponse<InfoConversaoData> ObterInfoConversaoPeriodo(EnvioConversaoParam param)
        {
            try
            {
                var response = Options.CmdUnit.CrmCmd
                    .SelecionarConversaoPeriodo(param.InicioEm, param.DiasValidade);

                return new ListResponse<InfoConversaoData>(response);
            }
            catch (ResponseException e)
            {
                Logger?.WriteException(e);
                return e.Response.ToListResponse<InfoConversaoData>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new ListResponse<InfoConversaoData>(e);
            }
        }
    }
}
