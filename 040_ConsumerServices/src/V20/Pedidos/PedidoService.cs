/*
 * Validates whether an order can be edited, finalized or reopened, checks delivery status, assigns
 * a credit contact and wires up the services this partial class uses. The `Validar*` methods load
 * the order and run every applicable check, collecting all messages into one response.
 * `VerificarEdicao` instead stops at the first blocking condition. `Inicializar` must run before
 * any path that writes a log, because it creates `srvLog` and the other service fields from
 * `SrvFactory`.
 */
using System;
using System.Collections.Generic;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Geral.LogModels;
using Consumer.Services.Extensoes;
using Consumer.Utils.Extensions.Responses;
using Consumer.Utils.Extensions.Logging;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels;
using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using Consumer.ServiceAbstractions.Services.Promocoes;
using CALVONO.Consumer.Data.Entities;
using Consumer.Common.Db;

namespace Consumer.Services.V20.Pedidos
{
    public partial class PedidoService : ServiceUnit, IPedidoService
    {
        /// <summary>
        /// Closed and deleted checks always run. The pending account-request check runs only when
        /// `ValidarPedidoEmFechamento` is set.
        /// </summary>
        public IExecutionResponse ValidarEdicao(int codPedido, ValidarEdicaoPedidoParam param)
        {
            IExecutionResponse rsp;
            var erros = new List<string>();

            try
            {
                // `false` is passed here, while the methods that save pass `true`.
                var pedido = SelecionarValidacaoInternal(codPedido, false);

                var rspAux = pedido.VerificarFechado();

                if (!rspAux.Success)
                    erros.Add(rspAux.ErrorMessage!);

                rspAux = pedido.VerificarExcluido();

                if (!rspAux.Success)
                    erros.Add(rspAux.ErrorMessage!);

                if (param.ValidarPedidoEmFechamento)
                {
                    rspAux = pedido.VerificarContaSolicitada();

                    if (!rspAux.Success)
                        erros.Add(rspAux.ErrorMessage!);
                }

                // `CriarResponse` turns the collected messages into one response, so the caller
                // sees every failed check at once.
                rsp = erros.CriarResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                rsp = new ExecutionResponse(ex);
            }

            return rsp;
        }


        /// <summary>
        /// An order can be finalized only if it is not closed, not deleted and has no pending
        /// mobile processing. All three checks run even after one fails.
        /// </summary>
        public IExecutionResponse ValidarFinalizacao(int codPedido)
        {
            IExecutionResponse rsp;
            var erros = new List<string>();

            try
            {
                var pedido = SelecionarValidacaoInternal(codPedido, false);

                var rspAux = pedido.VerificarFechado();

                if (!rspAux.Success)
                    erros.Add(rspAux.ErrorMessage!);

                rspAux = pedido.VerificarExcluido();

                if (!rspAux.Success)
                    erros.Add(rspAux.ErrorMessage!);

                rspAux = pedido.VerificarProcessamentoMobilePendente();

                if (!rspAux.Success)
                    erros.Add(rspAux.ErrorMessage!);

                rsp = erros.CriarResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                rsp = new ExecutionResponse(ex);
            }

            return rsp;
        }

        /// <summary>
        /// Reopening needs an order that is not open, not deleted and has no issued invoice. Type
        /// rules are then added on top.
        /// </summary>
        public IExecutionResponse ValidarReabertura(int codPedido)
        {
            IExecutionResponse rsp;
            var erros = new List<string>();

            try
            {
                var pedido = SelecionarValidacaoInternal(codPedido, false);

                var rspAux = pedido.VerificarAberto();

                if (!rspAux.Success)
                    erros.Add(rspAux.ErrorMessage!);

                rspAux = pedido.VerificarExcluido();

                if (!rspAux.Success)
                    erros.Add(rspAux.ErrorMessage!);

                rspAux = pedido.VerificarNotaEmitida();

                if (!rspAux.Success)
                    erros.Add(rspAux.ErrorMessage!);

                var tipo = pedido.RetornarTipo();

                // Register ("caixa") orders can never be reopened. A table order can be reopened
                // only if its table number is free again.
                if (tipo == PedidosTipo.Caixa)
                    erros.Add("Não é possível reabrir um pedido do caixa!");
                else if (tipo == PedidosTipo.Mesa)
                {
                    // `NUMERO` is asserted non-null for table orders, since their number is the
                    // table number set when the order was created.
                    if (!VerificarNumeroDiponivelInternal(pedido.NUMERO!.Value))
                        erros.Add("A mesa está ocupada! Para reabrir o pedido é necessário que a mesa esteja disponível!");
                }

                rsp = erros.CriarResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                rsp = new ExecutionResponse(ex);
            }

            return rsp;
        }

        /// <summary>
        /// Reports at most one message, taken in priority order: deleted, finalized, invoice
        /// issued, number changed, then account requested.
        /// </summary>
        public IExecutionResponse VerificarEdicao(int codPedido, VerificacaoEdicaoParam param)
        {
            IExecutionResponse rsp;
            List<string> erros = new List<string>();

            try
            {
                var pedido = Options.Unit.Pedido.Find(codPedido);

                if (pedido.DATADELETE != null)
                    erros.Add("Não é possível realizar alterações neste pedido pois ele já foi excluído.");
                else if (pedido.DATAFECHAMENTO != null)
                    erros.Add("Não é possível realizar alterações neste pedido pois ele já foi finalizado.");
                else if (pedido.NOTAEMITIDA == 1)
                    erros.Add("Pedido possui nota fiscal emitida.");
                else if (param.Numero != null)
                {
                    if (param.Numero != pedido.NUMERO)
                        erros.Add("Não é possível realizar alterações neste pedido pois houve alteração no tipo."); 
                }
                else if (param.IgnorarSolicitacaoConta == false && pedido.CONTASOLICITADA == OpcoesSN.Sim)
                    erros.Add("Não é possível realizar alterações neste pedido pois já foi solicitado o fechamento da conta.");

                // The order code goes into the summary text so that logged messages can be traced
                // back to the order.
                rsp = erros.CriarResponse($"Existem validações - Pedido: {codPedido}");
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                rsp = new ExecutionResponse(ex);
            }

            return rsp;
        }

        public IExecutionResponse VerificarStatusDelivery(int codPedido)
        {
            IExecutionResponse rsp;
            List<string> erros = new List<string>();

            try
            {
                // `DELIVERY` is loaded eagerly here so that its `STATUS` can be read.
                var options = new EFSelectOptions<PEDIDOS>(false);

                options.Includes.Add(r => r.DELIVERY);

                // A missing order becomes a `DBKeyNotFoundException`, which the generic catch
                // turns into a failed response.
                var pedido = Options.Unit.Pedido.Find(codPedido, options) ?? throw new DBKeyNotFoundException(codPedido);
                    
                // Only open orders with `NUMERO` 0 and an attached delivery record are checked.
                // For any other order the error list stays empty and the result is success.
                if (pedido.NUMERO == 0 && pedido.DELIVERY != null && pedido.EstaAberto )
                {
                    if (pedido.DELIVERY?.STATUS == "S")
                        erros.Add("Não é possível realizar alterações neste pedido pois o status foi alterado para 'Saiu para Entrega'.");
                    else if (pedido.DELIVERY?.STATUS == "F")
                        erros.Add("Não é possível realizar alterações neste pedido pois o status foi alterado para 'Finalizado / Entregue'.");
                }

                rsp = erros.CriarResponse("Existem validações");
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                rsp = new ExecutionResponse(ex);
            }

            return rsp;
        }

        /// <summary>
        /// Always sets the credit contact. The customer contact is filled only if it was empty, so
        /// an existing customer is kept.
        /// </summary>
        public IExecutionResponse AtribuirFiado(int codPedido, int codigoContato)
        {
            IExecutionResponse rsp;

            try
            {
                var entidade = SelecionarValidacaoInternal(codPedido);

                entidade.CODIGOCONTATOFIADO = codigoContato;

                if (entidade.CODIGOCONTATOCLIENTE == null)
                    entidade.CODIGOCONTATOCLIENTE = codigoContato;

                // `Modify` returning 0 is treated as nothing saved and reported with the standard
                // save-error message.
                if (Options.Unit.Pedido.Modify(entidade) == 0)
                    rsp = new ExecutionResponse(false, Resources.Services.PadraoRes.ErroAoSalvar);
                else
                    rsp = new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);

                rsp = ex.Response.ToExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                rsp = new ExecutionResponse(ex);
            }

            return rsp;
        }


        /// <summary>
        /// Runs after base initialization so that `Options` is ready. If `SrvFactory` is null,
        /// every service field stays null.
        /// </summary>
        public override void Inicializar()
        {
            base.Inicializar();

            srvComumPedido = SrvFactory?.CriarComumPedidoService(Options);
            srvLog = SrvFactory?.CriarLogService(Options);
            srvProduto = SrvFactory?.CriarProdutoService(Options);
            srvCliente = SrvFactory?.CriarClienteService(Options);
        }


        #region Básicos - Edição

        /// <summary>
        /// Shared by the mobile model and the full DTO, so both start with the same fields.
        /// </summary>
        private T CriarPedidoMinimoInternal<T>(NovoPedidoParam param) where T : IPedidoMinimo, new()
        {
            var newDto = new T
            {
                TipoEnum = param.Tipo,
                OrigemEnum = param.Origem,
                CodigoUsuarioCriador = param.CodigoUsuario,
                CodigoColaborador = param.CodigoColaborador,
                CodigoContatoCliente = param.CodigoCliente,
                Observacao = param.Observacao,
                QuantidadePessoas = param.QtdPessoas,
                Tag = param.Tag,
                Senha = param.Senha
            };

            // A table order takes its number from the request. Every other type stores the integer
            // value of its `PedidosTipo`.
            if (param.Tipo == PedidosTipo.Mesa)
                newDto.Numero = param.NumeroMesaComanda!.Value;
            else
                newDto.Numero = param.Tipo.ToInt32();

            return newDto;
        }

        /// <summary>
        /// Adds to the minimal fields the server-side opening time, the machine id and the service
        /// fee percentage.
        /// </summary>
        private PedidoDto CriarPeditoDto(NovoPedidoParam param)
        {
            PedidoDto newDto = CriarPedidoMinimoInternal<PedidoDto>(param);

            newDto.AbertoEm = Options.Unit.Db.ObterDataHoraServidor();
            newDto.MaquinaIdFull = param.MaquinaId;
            newDto.PercentualTaxaServico = param.PercentualTaxaServico;

            return newDto;
        }
        #endregion

        #region Básicos - Logs

        private void CriarLogInternal(int codPedido, ExclusaoPedidoParam param)
        {
            NovoLogParam logParam = new NovoLogParam()
            {
                CodigoPedido = codPedido,
                CodigoUsuario = param.CodigoUsuario,
                CodigoUsuarioAdmin = param.CodigoUsuarioAdmin,                
                Motivo = param.Motivo
            };

            // A failed log response is raised as a `ResponseException`, so callers such as
            // `Excluir` report it as their own failure.
            srvLog.Criar(logParam).ThrowWhenFalse();
        }

        #endregion
    }
}
