/*
 * Keeps the backup history and the single backup-status row. It inserts history entries, finds the
 * latest entry overall or the latest successful one for a version, records the outcome of each
 * backup run, and gathers the dates of the last backup and of the first and last orders. The
 * static mapper converts between history entities and DTOs, turning the stored version text into a
 * Version and back. Each service method catches exceptions and returns them inside its response,
 * logging either a ResponseException's response or the exception itself.
 */
using Consumer.ServiceAbstractions.Services.Geral;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.CommonObjects.Responses;
using Consumer.Abstractions.Data.V2.Repositories;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.CommonObjects;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.All;
using CALVONO.Common;
using Consumer.ServiceAbstractions.Services.Geral.LogGeralModels;
using Consumer.ServiceAbstractions.Services.Geral.ManutencaoBDModels;

namespace Consumer.Services.V20.Geral
{
    public static class MapperManutencaoBD
    {
        /// <summary>
        /// new Version throws when VERSAO is not in dotted numeric form such as "2.5.3", so a
        /// malformed stored value becomes an error response from the calling method.
        /// </summary>
        public static HistoricoBackupDto Map(this HISTORICOBACKUP source)
        {
            var dest = source.MapObject<HistoricoBackupDto>();
            dest.VersaoBanco = new Version(source.VERSAO);
            return dest;
        }

        public static void Map(this HistoricoBackupDto source, HISTORICOBACKUP dest)
        {
            source.CopyPropertiesTo(dest);
            dest.VERSAO = source.VersaoBanco.ToString();
        }

        public static void Map(this NovoHistoricoBackupDto source, HISTORICOBACKUP dest)
        {
            source.CopyPropertiesTo(dest);
        }
    }

    public class ManutencaoBDService : ServiceUnit, IManutencaoBDService
    {
        public SingleResponse<int?> InserirHistorico(NovoHistoricoBackupDto dto)
        {
            try
            {
                GeneralExtensions.GetValidationResponse(dto).ThrowWhenFalse();

                var entity = new HISTORICOBACKUP();
                MapperManutencaoBD.Map(dto, entity);
                // Overwrites whatever CopyPropertiesTo placed in VERSAO with the text
                // ObterVersaoResumida gives for VersaoBanco.
                entity.VERSAO = dto.VersaoBanco.ObterVersaoResumida();
                // An empty note is replaced by the system version, so VersaoSistema 4.1 gives
                // "Sistema: 4.1".
                if (string.IsNullOrEmpty(entity.OBSERVACAO))
                {
                    entity.OBSERVACAO = $"Sistema: {dto.VersaoSistema}";
                }
                GeneralExtensions.GetValidationResponse(entity).ThrowWhenFalse();

                // The value returned by Add becomes the response payload.
                return new SingleResponse<int?>(Options.Unit.HistoricoBackup.Add(entity));
            }
            catch (ResponseException excp)
            {
                Logger?.WriteResponse(excp.Response);
                return excp.Response.ToSingleResponse<int?>();
            }
            catch (Exception excp)
            {
                Logger?.WriteException(excp);
                return new SingleResponse<int?>(excp);
            }
        }

        public SingleResponse<HistoricoBackupDto> SelecionarUltimoHistorico()
        {
            try
            {
                var entity = Options.Unit.HistoricoBackup.SelecionarUltimo();

                HistoricoBackupDto dto = null;
                // An empty history gives a successful response carrying null, not an error.
                if (entity != null)
                {
                    dto = MapperManutencaoBD.Map(entity);
                }

                return new SingleResponse<HistoricoBackupDto>(dto);
            }
            catch (ResponseException excp)
            {
                Logger?.WriteResponse(excp.Response);
                return excp.Response.ToSingleResponse<HistoricoBackupDto>();
            }
            catch (Exception excp)
            {
                Logger?.WriteException(excp);
                return new SingleResponse<HistoricoBackupDto>(excp);
            }
        }

        public SingleResponse<HistoricoBackupDto> SelecionarUltimoHistoricoValido(Version versao)
        {
            try
            {
                string versaotxt = null;
                if (versao.Build > 0)
                {
                    versaotxt = versao.ToString(3);
                } else
                {
                    versaotxt = versao.ToString(2);
                }
                string versaoPrefixo = versaotxt + ".";
                var entity =
                    Options.Unit.HistoricoBackup.Select(new CALVONO.Common.Data.EF.Patterns.V2.Repositories.EFSelectParam<HISTORICOBACKUP>()
                    {
                        Filter = r => r.STATUS == "ok" && (r.VERSAO == versaotxt || r.VERSAO.StartsWith(versaoPrefixo)),
                        Order = r => r.OrderByDescending(s => s.CODIGO)
                    }).FirstOrDefault();

                HistoricoBackupDto dto = null;
                if (entity != null)
                {
                    dto = MapperManutencaoBD.Map(entity);
                }

                return new SingleResponse<HistoricoBackupDto>(dto);
            }
            catch (ResponseException excp)
            {
                Logger?.WriteResponse(excp.Response);
                return excp.Response.ToSingleResponse<HistoricoBackupDto>();
            }
            catch (Exception excp)
            {
                Logger?.WriteException(excp);
                return new SingleResponse<HistoricoBackupDto>(excp);
            }
        }

        public IExecutionResponse ReportarExecucaoBackup(ExecucaoBackupParam param)
        {
            try
            {
                bool insert = false;
                // The status is kept in one row. When the table is empty a row with CODIGO 1 is
                // built and inserted; otherwise the first row is updated in place.
                var entity = Options.Unit.SituacaoBackup.GetFirst();
                if (entity == null)
                {
                    insert = true;
                    entity = new SITUACAOBACKUP()
                    {
                        CODIGO = 1
                    };
                }

                entity.ULTIMATENTATIVAEM = param.Momento;
                entity.ULTIMAMENSAGEMRESPOSTA = param.Mensagem.LadoEsquerdo(255);
                // The result is cleared first so that a run without BackupStatus does not keep the
                // previous run's description.
                entity.RESULTADOULTIMATENTATIVA = null;
                if (param.BackupStatus != null)
                {
                    entity.RESULTADOULTIMATENTATIVA = param.BackupStatus?.GetDescription();
                }
                // Success stamps the success time and file and resets the error count to null.
                // Failure adds one, so a null count becomes 1 and 3 becomes 4, while the
                // last-success fields keep their old values.
                if (param.Sucesso)
                {
                    entity.ULTIMOSUCESSOEM = param.Momento;
                    entity.NUMEROERROSPOSULTIMOSUCESSO = null;
                    entity.ULTIMOARQUIVOSUCESSO = param.CaminhoBackup.LadoEsquerdo(255);
                } else
                {
                    entity.NUMEROERROSPOSULTIMOSUCESSO = entity.NUMEROERROSPOSULTIMOSUCESSO.GetValueOrDefault() + 1;
                }

                if (insert)
                {
                    Options.Unit.SituacaoBackup.Add(entity);
                } else
                {
                    Options.Unit.SituacaoBackup.Modify(entity);
                }
                return new ExecutionResponse(true, ManutencaoBDServiceRes.ConfiguracoesBackupAtualizadasComSucesso);
            }
            catch (Exception excp)
            {
                Logger?.WriteException(excp);
                return new ExecutionResponse(false, ManutencaoBDServiceRes.ErroAoSalvarConfiguracoesBackup + " " + excp.GetInnerMostExceptionMessage());
            }
        }

        public SingleResponse<InfoExecucaoDto> ObterInfoExecucao()
        {
            try
            {
                // Each missing record leaves its date on the DTO at its default, so an empty
                // database still gives a successful response.
                var histBackup = Options.Unit.HistoricoBackup.SelecionarUltimo();
                var pedidos = Options.Unit.Pedido.SelecionarPrimeiro();
                var pedidosLast = Options.Unit.Pedido.SelecionarUltimo();

                var dto = new InfoExecucaoDto();
                if (histBackup != null)
                {
                    dto.UltimoHistorico = histBackup.DATAHORA;
                }
                if (pedidos != null)
                {
                    dto.PrimeiraDataPedido = pedidos.DATAABERTURA;
                }
                if (pedidosLast != null)
                {
                    dto.UltimaDataPedido = pedidosLast.DATAABERTURA;
                }

                return new SingleResponse<InfoExecucaoDto>(dto);
            }
            catch (ResponseException excp)
            {
                Logger?.WriteResponse(excp.Response);
                return excp.Response.ToSingleResponse<InfoExecucaoDto>();
            }
            catch (Exception excp)
            {
                Logger?.WriteException(excp);
                return new SingleResponse<InfoExecucaoDto>(excp);
            }
        }
    }
}
