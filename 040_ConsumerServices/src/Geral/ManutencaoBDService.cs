/*
 * Keeps backup bookkeeping in the database reached through the inherited Db context.
 * HISTORICOBACKUP rows and their files are pruned, SINCRONIZACAOBACKUP holds one upload status row
 * per service and file type, and the first SITUACAOBACKUP row describes the latest local backup.
 * VerificarUltimoBackupSincronizado reads that backup and asks VerificarArquivoSincronizado
 * whether the same file was the last one synced. When it was not, it returns the file path and a
 * name for it, and AtualizarSituacaoUpload then records the upload outcome. VerificarSucessoBackup
 * turns failure counts and staleness into a text report.
 */
using Consumer.CommonObjects;
using ApiClient.Abstractions.CloudDrives;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Common.Backups;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.IO;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Geral.ManutencaoBDModels;

namespace Consumer.Services.Geral
{
	public class ManutencaoBDService : ServiceContext
	{
		public ManutencaoBDService() : base() { }
		public ManutencaoBDService(ILogger logger, string connectionString) : base(logger, connectionString)
		{
		}

		#region ExcluirBackupsAntigos
		/// <summary>
		/// Lista os códigos a serem ignorados em arquivos de backup antigos:
		/// Sempre ignora todos do dia do último backup e, dos dias anteriores, mantém o último de cada dia
		/// </summary>
		private List<int> ListarArquivosIgnorar(int manterUltimosDias)
		{
			List<int> resultado = new List<int>();

			// Ignorar todos do dia do último registro
			var ultimoBackup = Db.HISTORICOBACKUP.OrderByDescending(r => r.CODIGO).Take(1).FirstOrDefault();
			// With no history rows the list stays empty, and the caller then has no rows to delete
			// either.
			if (ultimoBackup == null)
			{
				return resultado;
			}

			var ultimodiabackup = ultimoBackup.DATAHORA.Date;
			// Every row dated on or after midnight of that day is kept, including rows from any
			// later day.
			Db.HISTORICOBACKUP.Where(r => r.DATAHORA >= ultimodiabackup)
				.OrderByDescending(r => r.DATAHORA).Select(r => new { Codigo = r.CODIGO }).ToList()
				.ForEach(r => resultado.Add(r.Codigo));

			// Ignorar o último de cada dia
			var backupsPorDia = Db.HISTORICOBACKUP.Where(hist => hist.DATAHORA < ultimodiabackup).GroupBy(hist => DbFunctions.TruncateTime(hist.DATAHORA))
				.OrderByDescending(grp => grp.Key);

			// Take runs after ToList, so all day groups are loaded and only the newest
			// manterUltimosDias days add their highest CODIGO. Example: the last day is the 10th,
			// with days 9 (codes 5 and 6), 8 (3 and 4) and 7 (1 and 2). With 2, codes 6 and 4 are
			// kept. A value of zero or less keeps only the last day.
			backupsPorDia.Select(grp => new { Data = grp.Key, UltimoCodigoData = grp.Max(s => s.CODIGO) }).ToList()
				.Take(manterUltimosDias)
				.ForEach(r => resultado.Add(r.UltimoCodigoData));

			return resultado;
		}

		/// <summary>
		/// Deletes every history row not returned by ListarArquivosIgnorar, together with its file.
		/// Failures come back as a response with a message instead of an exception.
		/// </summary>
		public IExecutionResponse ExcluirBackupsAntigos(int manterUltimosDias)
		{

			IExecutionResponse resposta = null;
			string mensagemErro = null;

			string arquivoRemover = null;
			try
			{
				var arquivosignorar = ListarArquivosIgnorar(manterUltimosDias);

				// ToList loads the rows before the loop, so the SaveChanges calls inside it run
				// without an open query. Rows are handled in ascending CODIGO order.
				foreach(HISTORICOBACKUP item in Db.HISTORICOBACKUP.Where(r => arquivosignorar.Contains(r.CODIGO) == false).OrderBy(r => r.CODIGO).ToList())
				{
					arquivoRemover = Path.Combine(item.PASTA, item.ARQUIVO);
					// Each row is saved as deleted before its file is removed. If an error stops
					// the loop, rows already handled stay deleted, and the current row may be gone
					// while its file remains.
					Db.Entry(item).State = System.Data.Entity.EntityState.Deleted;
					Db.SaveChanges();
					// A file that is already missing is skipped, and its row is still deleted.
					if (File.Exists(arquivoRemover))
					{
						File.Delete(arquivoRemover);
					}
				}

				resposta = new ExecutionResponse()
				{
					Message = ManutencaoBDServiceRes.UltimosArquivosBackupExcluidos
				};
			}
			catch (System.Data.DataException ex)
			{
				mensagemErro = ManutencaoBDServiceRes.ErroRemoverRegistrosHistorico + " " + ex.GetInnerMostException()?.ToString();
			}
			catch (IOException ex)
			{
				mensagemErro = ManutencaoBDServiceRes.ErroManipulacaoArquivos + " " + ex.GetInnerMostException()?.ToString();

			}
			catch (Exception ex)
			{
				mensagemErro = ManutencaoBDServiceRes.ErroExcluirHistorico + " " + ex.GetInnerMostException() ?.ToString();
			}

			// An error replaces the response with a failure that carries the message from the
			// matching catch.
			if (mensagemErro != null)
			{
				resposta = new ExecutionResponse(false, mensagemErro);
			}
			return resposta;
		}
		#endregion

		#region Gerenciamento de Upload de Arquivos para GoogleDrive
		private ExecutionResponse SalvarConfig(SITUACAOBACKUP model)
		{
			return null;
		}

		/// <summary>
		/// Fails when the service has no sync row or no file name, when it has no success time, or
		/// when the last synced file differs from arquivoSincronizacao. Matching is exact string
		/// equality, so last synced "a.bak" against "b.bak" fails with a message naming a.bak.
		/// </summary>
		public IExecutionResponse VerificarArquivoSincronizado(UploadServiceViewModel servico, string arquivoSincronizacao)
		{
			IExecutionResponse resultado = null;
			var sincro = Db.SINCRONIZACAOBACKUP.Where(r => r.SERVICO == servico.ServiceName && r.TIPOARQUIVO == servico.FileType).FirstOrDefault();
			if (sincro == null || string.IsNullOrEmpty(sincro.ULTIMOARQUIVOSINCRONIZADO))
			{
				resultado = new ExecutionResponse(false, ManutencaoBDServiceRes.NenhumBackupFoiSincronizado);
			}
			else if (!sincro.ULTIMOSUCESSOEM.HasValue)
			{
				resultado = new ExecutionResponse(false, ManutencaoBDServiceRes.DataUltimoBackupSucessoNula);
			}
			else if (sincro.ULTIMOARQUIVOSINCRONIZADO != null && sincro.ULTIMOARQUIVOSINCRONIZADO != arquivoSincronizacao)
			{
				resultado = new ExecutionResponse(false,
					string.Format(ManutencaoBDServiceRes.UltimoArquivoSincronizado, sincro.ULTIMOARQUIVOSINCRONIZADO)
					);
			}

			// resultado is still null only when every check passed, so sincro is non-null here.
			if (resultado == null)
			{
				resultado = new ExecutionResponse(true, string.Format(ManutencaoBDServiceRes.ArquivoEstaSincronizado, sincro.ULTIMOARQUIVOSINCRONIZADO));
			}
			return resultado;
		}
		
		/// <summary>
		/// Reads the first SITUACAOBACKUP row without ordering. When its file was synced, the
		/// success response comes back with no model. Otherwise a failure is returned with a model
		/// whose Name is the weekday name of ULTIMOSUCESSOEM plus the file's extension, for example
		/// that weekday name followed by ".bak".
		/// </summary>
		public SingleResponse<UploadFileViewModel> VerificarUltimoBackupSincronizado(UploadServiceViewModel servico)
		{
			var backupInfo = Db.SITUACAOBACKUP.FirstOrDefault();
			if (backupInfo != null && !string.IsNullOrEmpty(backupInfo.ULTIMOARQUIVOSUCESSO))
			{
				var respostaUpload = VerificarArquivoSincronizado(servico, backupInfo.ULTIMOARQUIVOSUCESSO);
				if (respostaUpload.Success)
				{
					return respostaUpload.ToSingleResponse<UploadFileViewModel>();
				}
			}

			// Only a missing row returns a failure without a model, so callers can tell "nothing
			// to upload" apart from "upload this file".
			if (backupInfo == null)
			{
				return new SingleResponse<UploadFileViewModel>(false, ManutencaoBDServiceRes.BackupNaoSincronizado);
			}

			var diasemana = backupInfo.ULTIMOSUCESSOEM.GetWeekDayName();
			var resultado = new UploadFileViewModel()
			{
				FilePath = backupInfo.ULTIMOARQUIVOSUCESSO,
				Name = diasemana + Path.GetExtension(backupInfo.ULTIMOARQUIVOSUCESSO)
			};

			return new SingleResponse<UploadFileViewModel>(false, ManutencaoBDServiceRes.BackupNaoSincronizado)
			{
				Model = resultado
			};
		}

		/// <summary>
		/// Inserts or updates the row for this service and file type, stamping both the attempt
		/// time and the success time with the same agora. A failure adds one to the error count,
		/// with null counted as 0, so null becomes 1 and 2 becomes 3. A success clears the count.
		/// </summary>
		public IExecutionResponse AtualizarSituacaoUpload(UploadServiceViewModel servico, UploadFileViewModel modelo, IExecutionResponse respostaUpload)
		{
			IExecutionResponse resultado;
			var agora = DateTime.Now;
			bool inserting = false;

			try
			{
				var sincro = Db.SINCRONIZACAOBACKUP.Where(r => r.SERVICO == servico.ServiceName && r.TIPOARQUIVO == servico.FileType).FirstOrDefault();
				if (sincro == null)
				{
					inserting = true;
					sincro = new SINCRONIZACAOBACKUP()
					{
						SERVICO = servico.ServiceName,
						TIPOARQUIVO = servico.FileType,
					};
				}

				sincro.ULTIMATENTATIVAEM = agora;
				if (respostaUpload.Success)
				{
					sincro.NUMEROERROSPOSULTIMOSUCESSO = null;
					sincro.ULTIMOSUCESSOEM = agora;
					sincro.ULTIMOARQUIVOSINCRONIZADO = modelo.FilePath.LadoEsquerdo(255);
					sincro.RESULTADOULTIMATENTATIVA = respostaUpload.Message.LadoEsquerdo(50);
				}
				else
				{
					sincro.NUMEROERROSPOSULTIMOSUCESSO = sincro.NUMEROERROSPOSULTIMOSUCESSO.GetValueOrDefault() + 1;
					sincro.RESULTADOULTIMATENTATIVA = respostaUpload.ErrorMessage.LadoEsquerdo(50);
				}

				// The state is set explicitly so that a new row is inserted and an existing one is
				// saved as modified.
				Db.Entry(sincro).State = inserting ? EntityState.Added : EntityState.Modified;
				Db.SaveChanges();

				resultado = new ExecutionResponse(true, ManutencaoBDServiceRes.ConfiguracoesBackupAtualizadasComSucesso);
			}
			catch (Exception ex)
			{
				resultado = new ExecutionResponse(false, ManutencaoBDServiceRes.ErroAoSalvarDadosSincronizacaoBackup + " " + ex.GetInnerMostExceptionMessage());
			}

			return resultado;
		}

		/// <summary>
		/// A missing SITUACAOBACKUP row returns a default response with no model.
		/// </summary>
		public SingleResponse<SucessoBackupViewModel> VerificarSucessoBackup(bool considerarRegras = true)
		{
			var resposta = new SucessoBackupViewModel();
			string mensagem = null;

			var relatorio = Db.SITUACAOBACKUP.FirstOrDefault();

			if (relatorio == null)
			{
				return new SingleResponse<SucessoBackupViewModel>();
			}

			var arquivosSincronizacao = Db.SINCRONIZACAOBACKUP.Where(r => r.TIPOARQUIVO == TiposArquivoUpload.DbBackup).ToList();

			int quantidadeFalhaDiarias = relatorio.NUMEROERROSPOSULTIMOSUCESSO ?? 0;
			// A null last attempt falls back to DateTime's minimum value, so the day count is huge
			// and the staleness branch reports that no attempt is recorded.
			var diferenca = DateTime.Now - (relatorio.ULTIMATENTATIVAEM ?? new DateTime());
			int quantidadeDiasSemExecucao = Helper.ToInt32(diferenca.TotalDays);

			// The error flag needs four or more failures since the last success, so 3 passes and 4
			// is flagged.
			if (quantidadeFalhaDiarias > 3)
			{
				resposta.ErroExecucao = true;
				resposta.Mensagens.Add(string.Format(ManutencaoBDServiceRes.OcorreramErrosDesdeOUltimoBackup, quantidadeFalhaDiarias));
			}

			// For example, a last attempt eight days ago raises this flag.
			if (quantidadeDiasSemExecucao >= 7)
			{
				resposta.DiasSemExecucao = true;
				mensagem = "";
				if (relatorio.ULTIMATENTATIVAEM.HasValue)
				{
					mensagem = string.Format(ManutencaoBDServiceRes.UltimaTentativaRealizacaoBackup, relatorio.ULTIMATENTATIVAEM.Value.ToStringBR());
				}
				else
				{
					mensagem = ManutencaoBDServiceRes.NaoExisteRegistroUltimaTentativaBackup;
				}
				resposta.Mensagens.Add(mensagem);
			}

			// Details and the per-service sync lines are added only when a flag was raised. The
			// response is then a failure carrying the model, and without a flag it is the default
			// response.
			if (resposta.Mensagens.Count > 0)
			{
				resposta.Mensagens.Add(ManutencaoBDServiceRes.MsgResultadoUltimaTentativa + " " + relatorio.RESULTADOULTIMATENTATIVA + ".");
				resposta.Mensagens.Add(ManutencaoBDServiceRes.MsgUltimaMensagemRetorno + " " + relatorio.ULTIMAMENSAGEMRESPOSTA + ".");
				resposta.Mensagens.Add(ManutencaoBDServiceRes.MsgUltimoBackupRealizado + " " + relatorio.ULTIMOARQUIVOSUCESSO + ".");
				resposta.Mensagens.Add(ManutencaoBDServiceRes.MsgDataHoraUltimoBackup + $" {relatorio.ULTIMOSUCESSOEM}.");

				resposta.Mensagens.Add("  -- " + ManutencaoBDServiceRes.MsgSincronizacoes + "  -- ");
				if (arquivosSincronizacao.Count == 0)
				{
					resposta.Mensagens.Add(ManutencaoBDServiceRes.MsgNenhumaSincronizacao);
				}
				else
				{
					foreach (var sincronizacao in arquivosSincronizacao)
					{
						resposta.Mensagens.Add(string.Format(ManutencaoBDServiceRes.MsgUltimoArquivoSincronizado, sincronizacao.SERVICO, sincronizacao.ULTIMOARQUIVOSINCRONIZADO, sincronizacao.ULTIMOSUCESSOEM));
					}
				}

				return new SingleResponse<SucessoBackupViewModel>(false, ManutencaoBDServiceRes.ExistemProblemasNaExecucaoBackup)
				{
					Model = resposta
				};
			}

			return new SingleResponse<SucessoBackupViewModel>();
		}

		#endregion
	}
}
