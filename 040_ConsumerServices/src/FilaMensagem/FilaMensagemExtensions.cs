/*
 * Extension methods that turn order and courier events into queued messages. Each reporting method
 * serializes its model to JSON with Newtonsoft, then passes it to the service's InserirMensagem
 * with a queue option and the Agent tag. Whatever response that call returns goes straight back to
 * the caller. If serialization or insertion throws, the error is logged through the service's
 * logger when one is set. The method then returns a failed ExecutionResponse whose message names
 * the model's identifier, so callers check the response instead of catching. Two read-side helpers
 * map a stored FILAMENSAGEM row to a MensagemRetorno and format it as one line of text.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;
using Consumer.Services.FilaMensagem;
using Consumer.Utils.Extensions.Logging;
using Newtonsoft.Json;
using CALVONO.Consumer.Data.Entities;
using System;

namespace Consumer.Services.FilaMensagem
{
	public static class FilaMensagemExtensions
	{
		/// <summary>
		/// The three methods that take a PedidoMudanca are the same except for the queue option:
		/// this one uses PedidoEnvio, and the next two use PedidoFinalizacao and PedidoEntregador.
		/// </summary>
		public static ExecutionResponse ReportarEnvioPedido(this FilaMensagemService self,
			PedidoMudanca modelo)
		{
			ExecutionResponse result;

			try
			{
				var conteudo = JsonConvert.SerializeObject(modelo);
				result = self.InserirMensagem
				(
					OpcoesFilaEntregador.PedidoEnvio,
					conteudo,
					FilaTags.Agent
				);
			}
			catch (Exception ex)
			{
				var message = $"Erro ao reportar envio do pedido: {modelo.CodigoPedido}";
				// When Logger is null, the null-conditional skips logging, and the failed response
				// is still returned.
				self.Logger?.WriteError(ex, message);
				result = new ExecutionResponse(false, message);
			}

			return result;
		}

		public static ExecutionResponse ReportarFinalizacaoPedido(this FilaMensagemService self,
			PedidoMudanca modelo)
		{
			ExecutionResponse result;

			try
			{
				var conteudo = JsonConvert.SerializeObject(modelo);
				result = self.InserirMensagem
				(
					OpcoesFilaEntregador.PedidoFinalizacao,
					conteudo,
					FilaTags.Agent
				);
			}
			catch (Exception ex)
			{
				var message = $"Erro ao reportar finalização do pedido: {modelo.CodigoPedido}";
				self.Logger?.WriteError(ex, message);
				result = new ExecutionResponse(false, message);
			}

			return result;
		}

		public static ExecutionResponse ReportarMudancaEntregador(this FilaMensagemService self,
			PedidoMudanca modelo)
		{
			ExecutionResponse result;

			try
			{
				var conteudo = JsonConvert.SerializeObject(modelo);
				result = self.InserirMensagem
				(
					OpcoesFilaEntregador.PedidoEntregador,
					conteudo,
					FilaTags.Agent
				);
			}
			catch (Exception ex)
			{
				var message = $"Erro ao reportar mudança do entregador: {modelo.CodigoPedido}";
				self.Logger?.WriteError(ex, message);
				result = new ExecutionResponse(false, message);
			}
			return result;
		}

		/// <summary>
		/// Unlike the order methods, this one takes a PedidoEntregador, and its error message
		/// identifies the item by IdentificadorApp and Status rather than by an order code.
		/// </summary>
		public static ExecutionResponse ReportarMudancaEntrega(this FilaMensagemService self,
			PedidoEntregador modelo)
		{
			ExecutionResponse result;

			try
			{
				var conteudo = JsonConvert.SerializeObject(modelo);
				result = self.InserirMensagem
				(
					OpcoesFilaEntregador.NotificacaoEntregador,
					conteudo,
					FilaTags.Agent
				);
			}
			catch (Exception ex)
			{
				var message = $"Erro ao reportar mudança do status: {modelo.IdentificadorApp} - '{modelo.Status}'";
				self.Logger?.WriteError(ex, message);
				result = new ExecutionResponse(false, message);
			}
			return result;
		}

		/// <summary>
		/// Registering and removing a courier both take DadosEntregador and differ only in the
		/// queue option, EntregadorNovo or EntregadorExcluir.
		/// </summary>
		public static ExecutionResponse EnviarEntregador(this FilaMensagemService self,
			DadosEntregador modelo)
		{
			ExecutionResponse result;

			try
			{
				var conteudo = JsonConvert.SerializeObject(modelo);
				result = self.InserirMensagem
				(
					OpcoesFilaEntregador.EntregadorNovo,
					conteudo,
					FilaTags.Agent
				);
			}
			catch (Exception ex)
			{
				var message = $"Erro ao enviar entregador: {modelo.CodigoContato}";
				self.Logger?.WriteError(ex, message);
				result = new ExecutionResponse(false, message);
			}
			return result;
		}

		public static ExecutionResponse ExcluirEntregador(this FilaMensagemService self,
			DadosEntregador modelo)
		{
			ExecutionResponse result;

			try
			{
				var conteudo = JsonConvert.SerializeObject(modelo);
				result = self.InserirMensagem
				(
					OpcoesFilaEntregador.EntregadorExcluir,
					conteudo,
					FilaTags.Agent
				);
			}
			catch (Exception ex)
			{
				var message = $"Erro ao excluir entregador: {modelo.CodigoContato}";
				self.Logger?.WriteError(ex, message);
				result = new ExecutionResponse(false, message);
			}
			return result;
		}

		/// <summary>
		/// Writes to the online-order queue option OpcoesFilaPedidoOnline.Envio rather than to the
		/// courier queue options.
		/// </summary>
		public static ExecutionResponse ReportarEnvioPedidoOnline(this FilaMensagemService self,
			FilaPedidoOnlineMudanca modelo)
		{
			ExecutionResponse result;

			try
			{
				var conteudo = JsonConvert.SerializeObject(modelo);
				result = self.InserirMensagem
				(
					OpcoesFilaPedidoOnline.Envio,
					conteudo,
					FilaTags.Agent
				);
			}
			catch (Exception ex)
			{
				var message = $"Erro ao reportar pedido online: {modelo.CodigoPedido}";
				self.Logger?.WriteError(ex, message);
				result = new ExecutionResponse(false, message);
			}
			return result;
		}

		/// <summary>
		/// Copies the row's columns one to one, with NUMERORETIRADA becoming Retiradas. Any
		/// exception is wrapped in a SingleResponse together with a resource error message instead
		/// of being thrown.
		/// </summary>
		public static SingleResponse<MensagemRetorno> ConverterMensagemRetorno(this FILAMENSAGEM self)
		{
			try
			{
				return new SingleResponse<MensagemRetorno>
				(
					new MensagemRetorno
					{
						ID = self.ID,
						InseridaEm = self.INSERIDAEM,
						Nome = self.NOME,
						Mensagem = self.MENSAGEM,
						Retiradas = self.NUMERORETIRADA
					}
				);
			}
			catch (Exception ex)
			{
				return new SingleResponse<MensagemRetorno>
					(ex, FilaMensagemServiceRes.ImpossivelGerarMensagemRetorno);
			}
		}

		public static SingleResponse<string> ObterTexto(this MensagemRetorno self)
		{
			try
			{
				// A missing message is raised as a RuleValidationException so that the catch below
				// wraps it into the failed response like any other error.
				if (self == null)
					throw new RuleValidationException("Mensagem não definida.");

				// Nome falls back to "N/D" when null. For example, a null Nome, Mensagem "abc" and
				// Retiradas 2 give "N/D - <InseridaEm> - abc [2]", where InseridaEm uses its
				// default string conversion.
				var texto = $"{self.Nome ?? "N/D"} - {self.InseridaEm} - {self.Mensagem} [{self.Retiradas}]";

				return new SingleResponse<string> { Model = texto };
			}
			catch (Exception ex)
			{
				return new SingleResponse<string>(ex);
			}
		}
	}
}
