/*
 * Runs order searches through the command layer (Options.CmdUnit) rather than the Options.Unit
 * repositories used elsewhere in the class. PesquisarDeliveryInfo turns the fields of
 * PesquisaPedidoParam into filter items and appends any filters the caller supplied. It then sorts
 * by order code and runs the VendaCmd delivery query. PesquisarHistorico gives its parameters to
 * PedidoHistoricoGenerator, which both builds the SQL command and supplies the mapper that
 * DbCmd.GetData uses. Both methods return a ListResponse and report failures inside it rather than
 * throwing.
 */
using Consumer.CommonObjects.Responses;
using Consumer.Common.Db;
using Consumer.Common.Filters.Extensions;
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions.RepositoriesCmd.VendaCmd;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.Services.Infra;
using Consumer.Services.Infra.Commands;
using Consumer.Services.Infra.Filters;
using Consumer.Services.Infra.Filters.Pedidos;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO;
using CALVONO.Common;
using CALVONO.Common.Data.Command.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using Consumer.Abstractions.Data.Filters;
using FirebirdSql.Data.FirebirdClient;
using CALVONO.Common.Extensions;

namespace Consumer.Services.V20.Pedidos
{
    public partial class PedidoService : ServiceUnit, IPedidoService
    {
        public ListResponse<PedidoDeliveryInfo> PesquisarDeliveryInfo(PesquisaPedidoParam param)
        {
            ListResponse<PedidoDeliveryInfo> response;

            try
            {
                var filters = new List<Abstractions.Data.Filters.IFilterItem>();
                
                // The enum value of the tipo is compared with NUMERO. Balcao selects orders whose
                // NUMERO is greater than that value, and every other tipo needs an exact match.
                if (param.Tipo.HasValue)
                {                   
                    var tipoCodigo = (int)param.Tipo;
                 
                    if (param.Tipo == PedidosTipo.Balcao)
                    {
                        filters.AddFilter(PedidoColunas.Numero, Abstractions.Data.Filters.FilterOperators.GreaterThan, tipoCodigo ); 
                    }
                    else
                    {
                        filters.AddFilter(PedidoColunas.Numero, Abstractions.Data.Filters.FilterOperators.Equal, tipoCodigo );                         
                    }                     
                }

                // Periodo is passed whole to an AddFilter overload on AbertoEm. It is separate
                // from the AberturaPartirDe bound below, so both can apply together.
                if (param.Periodo is not null)
                {
                    filters.AddFilter(PedidoColunas.AbertoEm, param.Periodo);
                }

                // Each situation adds its own null checks on FechadoEm and ExcluidoEm. EmAberto
                // only excludes deleted orders, and a situation without a case adds no filter.
                switch (param.Situacao)
                {
                    case SituacoesPedidoParam.EmAberto:
                        filters.AddFilter(PedidoColunas.ExcluidoEm, Abstractions.Data.Filters.FilterOperators.IsNull); 
                        break;
                    case SituacoesPedidoParam.EmAndamento:
                        filters.AddFilter(PedidoColunas.FechadoEm, Abstractions.Data.Filters.FilterOperators.IsNull);
                        filters.AddFilter(PedidoColunas.ExcluidoEm, Abstractions.Data.Filters.FilterOperators.IsNull);                        
                        break;
                    case SituacoesPedidoParam.Finalizado:
                        filters.AddFilter(PedidoColunas.FechadoEm, Abstractions.Data.Filters.FilterOperators.IsNotNull);
                        break;
                    case SituacoesPedidoParam.Excluido:
                        filters.AddFilter(PedidoColunas.ExcluidoEm, Abstractions.Data.Filters.FilterOperators.IsNotNull);
                        break;
                }

                // Both bounds are strict, so an order opened exactly at AberturaPartirDe is not
                // returned.
                if (param.AberturaPartirDe.HasValue)
                {
                    filters.AddFilter(PedidoColunas.AbertoEm, Abstractions.Data.Filters.FilterOperators.GreaterThan, param.AberturaPartirDe.Value);
                }
                if (param.FechamentoPartirDe.HasValue)
                {
                    filters.AddFilter(PedidoColunas.FechadoEm, Abstractions.Data.Filters.FilterOperators.GreaterThan, param.FechamentoPartirDe.Value);
                }

                // The caller's filters are appended after the built ones, and a null or empty list
                // is skipped.
                if (param.Filtros?.Count > 0)
                {
                    filters.AddRange(param.Filtros);
                }

                CmdSelectParam cmdParam = new CmdSelectParam()
                {
                    Take = param.Take,
                    Filters = filters,
                };

                
                // Codigo is the only sort key, in the direction given by OrderCodigo, so Take cuts
                // the list according to that ordering.
                cmdParam.Orders.Add(new CmdSortOption(PedidoColunas.Codigo, param.OrderCodigo));

                var query = Options.CmdUnit.VendaCmd.SelecionarPedidoDelivery(cmdParam);

                response = new ListResponse<PedidoDeliveryInfo>(query);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToListResponse<PedidoDeliveryInfo>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ListResponse<PedidoDeliveryInfo>(ex);
            }

            return response;
        }

        public ListResponse<PedidoHistoricoInfo> PesquisarHistorico(PesquisaPedidoHistoricoParam param)
        {
            ListResponse<PedidoHistoricoInfo> response;

            try
            {
                // The one generator instance builds the command and also provides Map, which
                // GetData uses to turn the results into PedidoHistoricoInfo items.
                var cmdGenerator = new PedidoHistoricoGenerator();
                var sqlCmd = cmdGenerator.CreateCommand(param);
                response = new ListResponse<PedidoHistoricoInfo>(Options.CmdUnit.DbCmd.GetData(sqlCmd, cmdGenerator.Map));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToListResponse<PedidoHistoricoInfo>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ListResponse<PedidoHistoricoInfo>(ex);
            }

            return response;
        }      

    }
}
