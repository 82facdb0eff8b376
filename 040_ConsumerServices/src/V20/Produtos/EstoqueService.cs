/*
 * Holds the shared posting step of the stock service. AdicionarMovimentacaoInternal computes a
 * movement's starting balance, signed quantity and final balance, stores the movement, and writes
 * the final balance to the product through the product service. LancarEntrada wraps this step for
 * inbound stock, and NotificarInternal queues minimum-stock alerts. Both helper services are
 * created in Inicializar, which must run before any posting or notification.
 */
using System;
using Consumer.Common;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Produtos.EstoqueModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Newtonsoft.Json;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Produtos
{
    public partial class EstoqueService : ServiceUnit, IEstoqueService
    {
        /// <summary>
        /// Set only in Inicializar and null until then.
        /// </summary>
        private IFilaMensagemService srvFilaMensagem;
        private IProdutoService srvProduto;

        public override void Inicializar()
        {
            base.Inicializar();
            srvFilaMensagem = SrvFactory.CriarFilaMensagemService(Options);
            srvProduto = SrvFactory.CriarProdutoService(Options);
        }

        /// <summary>
        /// Serializes the info to JSON inside a queue message with the Notificacao tag and the
        /// EstoqueMinimo name. A failed insert is only logged, so the stock posting that triggered
        /// it goes on.
        /// </summary>
        private void NotificarInternal(InfoDetalhe info)
        {
            var msgFila = new NovaMensagemDto
            {
                Tag = FilaTags.Notificacao,
                Nome = OpcoesFilaNotificacao.EstoqueMinimo,
                Mensagem = JsonConvert.SerializeObject(info)
            };

            var resp = srvFilaMensagem.InserirMensagem(msgFila);
            if (!resp.Success) Logger?.WriteResponse(resp);
        }

        private NovaMovimentacaoResposta AdicionarMovimentacaoInternal(NovaMovimentacaoModel mov)
        {
			var novaEstoqueMovimentacao = new ESTOQUEMOVIMENTACAO
			{
				CODIGOPRODUTODETALHE = mov.CodigoProdutoDetalhe,
				CODIGOUSUARIO = mov.CodigoUsuario,
				CODIGOITEMPEDIDO = mov.CodigoItemPedido,
				OBSERVACAO = mov.Observacao.Truncate(255),
				TIPO = mov.Tipo,
				QTDINICIAL = 0,
            };

			// An initial posting starts from 0 instead of the current balance, so its final
			// balance equals its quantity. For example, an initial entry of 5 over a balance of 12
			// ends at 5.
			if (!mov.LancamentoInicial) novaEstoqueMovimentacao.QTDINICIAL = Options.Unit.ProdutoDetalhe.RetornarSaldo(mov.CodigoProdutoDetalhe);
			novaEstoqueMovimentacao.QTD = Math.Abs(mov.Quantidade);
			// Only Saida is made negative; Entrada and Devolucao add to the balance. With a
			// balance of 10, a Saida of 3 stores a QTD of -3 and a QTDFINAL of 7.
			if (novaEstoqueMovimentacao.TIPO.In(TiposMovimentacao.Saida)) novaEstoqueMovimentacao.QTD = -Math.Abs(novaEstoqueMovimentacao.QTD.Value);
			novaEstoqueMovimentacao.QTDFINAL = novaEstoqueMovimentacao.QTDINICIAL + novaEstoqueMovimentacao.QTD;

			if (mov.Momento.HasValue) novaEstoqueMovimentacao.DATAINSERT = mov.Momento.Value;
			else novaEstoqueMovimentacao.DATAINSERT = Options.Unit.Db.ObterDataHoraServidor();

			novaEstoqueMovimentacao.GetValidationResponse().ThrowWhenFalse();

			var newCod = Options.Unit.EstoqueMovimentacao.Add(novaEstoqueMovimentacao);

			#region Atualizar Saldo no produto			
			// The product balance is set to the QTDFINAL computed here, and a failed update throws
			// out of this method.
			srvProduto.AtualizarSaldo(mov.CodigoProdutoDetalhe, novaEstoqueMovimentacao.QTDFINAL).ThrowWhenFalse();
            #endregion

            return new NovaMovimentacaoResposta()
            {
                Codigo = newCod,
                QtdEstoqueFinal = novaEstoqueMovimentacao.QTDFINAL
            };
		}

		/// <summary>
		/// Momento defaults to the server time. Response failures, including a failed validation,
		/// are logged and returned as an execution response, while any other exception is logged
		/// and wrapped.
		/// </summary>
		public IExecutionResponse LancarEntrada(LancamentoEstoqueEntradaParam param)
		{
			IExecutionResponse respEnvio;
			try
			{
				var mov = new NovaMovimentacaoModel
				{
					Tipo = TiposMovimentacao.Entrada,
					CodigoUsuario = param.CodigoUsuario,
					CodigoProdutoDetalhe = param.CodigoProdutoDetalhe,
					Quantidade = (param.QuantidadeItem),
					Observacao = param.Observacao,
					Momento = param.Momento ?? Options.Unit.Db.ObterDataHoraServidor(),
					LancamentoInicial = param.LancamentoInicial
				};
				mov.GetValidationResponse().ThrowWhenFalse();

				AdicionarMovimentacaoInternal(mov);
                
				respEnvio = new ExecutionResponse();
			}
			catch (ResponseException rex)
			{
				Logger?.WriteResponse(rex.Response);
				respEnvio = rex.Response.ToExecutionResponse();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				respEnvio = new ExecutionResponse(ex);
			}

			return respEnvio;
		}
	}
}
