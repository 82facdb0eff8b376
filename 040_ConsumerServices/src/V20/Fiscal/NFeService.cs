/*
 * Pages through NFE records that have a station code and whose ARQUIVOCOPIADO is still null, and
 * flags them as copied one at a time. The search filters on codes above the caller's last seen
 * code, ordered ascending, so repeated calls walk the table without overlap. Flagging a record
 * sets ARQUIVOCOPIADO to Sim, after which the search filter excludes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.CommonObjects.Responses;
using Consumer.Common.Db;
using Consumer.ServiceAbstractions.Services.Fiscal;
using Consumer.ServiceAbstractions.Services.Fiscal.NFeNFCeModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.CommonObjects;
using Consumer.Services.V20.Geral.Mappers;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Entities;


namespace Consumer.Services.V20.Fiscal
{
    public class NFeService : ServiceUnit, INFeService
    {
        public ListResponse<NFInfoConsolidacao> PesquisarNotasConsolidar(PesquisaConsolidacaoOpcoes opcoes) 
        {
            // Without UltimoCodigo the search begins above 0; e.g. UltimoCodigo 40 with Quantidade
            // 10 returns up to ten records with codes from 41 upward, lowest first.
            long ultimocodigo = opcoes.UltimoCodigo ?? 0;
            try
            {

                var lnfe = Options.Unit.Nfe.Select(new EFSelectParam<NFE>()
                {
                    Filter = r => r.CODIGOESTACAO != null && r.ARQUIVOCOPIADO == null && r.CODIGO > ultimocodigo,
                    Order = (r) => r.OrderBy(s=>s.CODIGO),
                    Take = opcoes.Quantidade
                });

                List<NFInfoConsolidacao> lret = new List<NFInfoConsolidacao>();
                NFInfoConsolidacao info;
                foreach(var nfe in lnfe)
                {
                    info = nfe.MapInfoConsolidacao();
                    lret.Add(info);
                }

                return new ListResponse<NFInfoConsolidacao>(lret);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<NFInfoConsolidacao>(ex, "Ocorreu um erro ao consultar os dados.");

            }
        }

        public IExecutionResponse ConsolidarArquivo(long codigo)
        {
            try
            {
                NFE entity = Options.Unit.Nfe.Find(codigo);
                if (entity == null)
                {
                    // A missing code is signalled here, and the catch turns it into a failure
                    // response.
                    DBKeyNotFoundException.Throw("NFe", codigo);
                }
                // A record already flagged Sim gets a success response with a notice and no second
                // write, so repeated calls are harmless.
                if(entity.ARQUIVOCOPIADO == OpcoesSN.Sim)
                {
                    return new ExecutionResponse(true,"Arquivo já copiado.");
                }
                entity.ARQUIVOCOPIADO = OpcoesSN.Sim;
                Options.Unit.Nfe.Modify(entity);
                return new ExecutionResponse();

            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<NFInfoConsolidacao>(ex, "Ocorreu um erro ao consultar os dados.");

            }
        }
    }
}
