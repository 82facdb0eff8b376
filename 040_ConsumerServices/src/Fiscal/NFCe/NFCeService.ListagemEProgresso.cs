/*
 * Lists issued consumer receipts (NFCe) over a date range, counts closed orders still awaiting a
 * receipt, and routes progress messages into the logger. The two queries build LINQ filters on the
 * Db context and wrap either the result or the caught exception in a response object instead of
 * throwing. Progress reporting runs from TraceMessage or NotificarSolicitacao through Report to
 * InsertTextLog, which writes the message at info level.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Progress;
using Consumer.CommonObjects.Responses;
using Consumer.Db.Firebird;
using Consumer.Logs.Common;
using Consumer.Services.Fiscal.NFCe;
using Consumer.Services.Infra;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Data.Entity;
using System.Linq;
using System.Runtime.CompilerServices;
using MelvoLix;

namespace Consumer.Services.Fiscal.NFCe
{
	public partial class NFCeService : ServiceContext, INotifyProgress, INotifyProgress<ProgressData>
	{
		public ListResponse<NFCeEmitidaDto> ListarNotasEmitidas(ParametroPesquisaNFCeEmitida parametro)
		{
			// Expands the range to whole days so that both boundary days are included.
			DateTime dhinicio = parametro.DataInicio.RetornarPrimeiroMinutoDoDia();
			DateTime dhtermino = parametro.DataTermino.RetornarUltimoMinutoDoDia();
			try
			{
				IQueryable<NFCE> iQueryable = Db.NFCE.AsQueryable();
				// Filters on the receipt's issue time unless the caller asks for the order-opening
				// filter (AberturaPedido), which compares the order's DATAABERTURA; both bounds are
				// inclusive and span whole days.
				iQueryable = ((parametro.FiltroData != FiltrosDataNFEmitida.AberturaPedido) ? iQueryable.Where((NFCE r) => r.DATAHORAEMISSAO >= dhinicio && r.DATAHORAEMISSAO <= dhtermino) : iQueryable.Where((NFCE r) => r.PEDIDOS.DATAABERTURA >= dhinicio && r.PEDIDOS.DATAABERTURA <= dhtermino));
				if (!string.IsNullOrEmpty(parametro.NroDocumento))
				{
					// Exact match on the recipient's document number; an empty or null value
					// leaves this filter off.
					iQueryable = iQueryable.Where((NFCE r) => r.PEDIDOS.NUMERODOCUMENTODESTINATARIO == parametro.NroDocumento);
				}
				// Newest first, by issue time, whichever date filter was applied.
				iQueryable = iQueryable.OrderByDescending((NFCE r) => r.DATAHORAEMISSAO);
				return new ListResponse<NFCeEmitidaDto>((from r in iQueryable
					select new NFCeEmitidaDto
					{
						Codigo = r.CODIGO,
						CodigoPedido = r.PEDIDO,
						DataHoraEmissao = r.DATAHORAEMISSAO,
						Serie = r.SERIE,
						Numero = r.NUMERO,
						SituacaoDescricao = r.SITUACAONFCE1.DESCRICAO,
						TipoDocumentoDestinatarioNome = r.PEDIDOS.TIPODOCUMENTODESTINATARIO1.NOME,
						NumeroDocumentoDestinatario = r.PEDIDOS.NUMERODOCUMENTODESTINATARIO,
						JustificativaCancelamento = r.JUSTIFICATIVACANCELAMENTO,
						Valor = (r.PEDIDOS.VALORTOTALITENS ?? 0m) + (r.PEDIDOS.TOTALSERVICO ?? 0m) + r.PEDIDOS.VALORENTREGA + (r.PEDIDOS.VALORTROCO ?? 0m) - (r.PEDIDOS.TOTALDESCONTO ?? 0m) - (r.PEDIDOS.TOTALDESCONTOICMSDESON ?? 0m)
					}).ToList()
				);
			}
			catch (Exception e)
			{
				// Errors are logged and returned inside the response, so callers must check it
				// rather than catch.
				Logger?.WriteException(e, null);
				return new ListResponse<NFCeEmitidaDto>(e);
			}
		}

		public SingleResponse<int?> PesquisarQtdeNotasEmitir()
		{
			try
			{
				DateTime? inicio = configNfce.DATAINICIALUSO;
				// An order counts when it is closed and its NOTAEMITIDA flag is null or zero.
				System.Linq.Expressions.Expression<Func<PEDIDOS, bool>> expression = (PEDIDOS r) => r.DATAFECHAMENTO.HasValue && (r.NOTAEMITIDA == null || r.NOTAEMITIDA == 0);
				if (inicio.HasValue)
				{
					// When a start-of-use date is configured, orders closed before it are ignored.
					expression = expression.And((PEDIDOS r) => r.DATAFECHAMENTO >= inicio.Value);
				}
				// Orders with a non-positive VALORTOTAL still count if the recomputed sum, which
				// here also adds VALORIVA, is positive.
				return new SingleResponse<int?>((from r in Db.PEDIDOS.Listar().Where(expression)
					where r.VALORTOTAL > 0 || (r.VALORENTREGA + (r.VALORTOTALITENS ?? 0m) + (r.TOTALSERVICO ?? 0m) + (r.VALORTROCO ?? 0m) + (r.VALORIVA ?? 0m) - (r.TOTALDESCONTO ?? 0m) - (r.TOTALDESCONTOICMSDESON ?? 0m)) > 0m
					select r).Count());
			}
			catch (Exception e)
			{
				Logger?.WriteException(e, null);
				return new SingleResponse<int?>(e);
			}
		}

		private void InsertTextLog(ProgressData data)
		{
			if (Logger == null)
			{
				// Without a logger, progress messages are dropped.
				return;
			}
			LogEntry logEntry = new LogEntry();
			Helper.CopyProperties(data, logEntry);
			Logger?.WriteInfo(data.Message, null);
		}

		public void Report(ProgressData data)
		{
			// Every progress report, from inside or outside the class, ends up in the log.
			InsertTextLog(data);
		}

		private void TraceMessage(string message, [CallerMemberName] string memberName = "")
		{
			// memberName is filled by the compiler with the caller's name and becomes the
			// message's source.
			TraceMessage(message, EntryStatus.Normal, memberName);
		}

		private void TraceMessage(string message, EntryStatus status, [CallerMemberName] string memberName = "")
		{
			ProgressData data = new ProgressData(memberName, message)
			{
				OcccuredAt = srvDb.ObterDataHoraServidor(),
				Status = status
			};
			Report(data);
		}

		private void NotificarSolicitacao(object sender, ConteudoSolicicaoEventArgs e)
		{
			string value = null;
			if (!string.IsNullOrEmpty(e.Dados))
			{
				// The payload starts on its own line so that it is logged apart from its label.
				value = Environment.NewLine + e.Dados;
			}
			// Lines of 20 dashes enclose each request block in the log.
			Report(new ProgressData(e.Origem, new string('-', 20)));
			Report(new ProgressData(e.Origem, "Url:" + e.Url));
			Report(new ProgressData(e.Origem, "Autorizacao:" + e.Autorizacao));
			if (value != null)
			{
				Report(new ProgressData(e.Origem, "Dados:"));
				Report(new ProgressData(e.Origem, value));
			}
			Report(new ProgressData(e.Origem, new string('-', 20)));
		}
	}
}
