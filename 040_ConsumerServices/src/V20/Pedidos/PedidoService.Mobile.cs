/*
 * Reads an order, rewrites its TAG text and saves it. One method sets any given tag, and two move
 * a small set of mobile tags between values. AtualizarTagMobileNovoItem sets the first or
 * second-pass tag, and AtualizarTagMobileProcessado collapses either of them to the processed tag.
 * A new item after processing therefore moves the order to the second-pass tag. Each change is
 * logged with the old and new tag before Modify, and an unknown order code raises
 * DBKeyNotFoundException, which ends in one of the catch blocks.
 */
using Consumer.CommonObjects.Responses;
using Consumer.Common.Db;
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.ComumPedidoModels;
using Consumer.Services.Infra;
using Consumer.Services.Infra.Commands;
using Consumer.Services.Infra.Filters;
using Consumer.Services.Infra.Filters.Pedidos;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO;
using CALVONO.Common.Data.Command.Patterns.V2.Repositories;
using System;
using System.Linq;

namespace Consumer.Services.V20.Pedidos
{
    /// <summary>
    /// Métodos referentes ao mobile. TAGs e criações de PedidosInternet
    /// </summary>
    public partial class PedidoService : ServiceUnit, IPedidoService
    {
        /// <summary>
        /// Overwrites the tag unconditionally, even with null or the same value, and always calls
        /// Modify.
        /// </summary>
        public IExecutionResponse AtribuirTag(int codPedido, string tag)
        {
            IExecutionResponse response;

            try
            {
                var pedido = SelecionarValidacaoInternal(codPedido);
                // A null result from the lookup becomes an exception that names the missing order
                // code.
                if (pedido == null) throw new DBKeyNotFoundException(codPedido.ToString());

                Logger?.WriteInfo($"Pedido {pedido.CODIGO} - tag: '{pedido.TAG}' nova: '{tag}'.");
                pedido.TAG = tag;
                Options.Unit.Pedido.Modify(pedido);
                response = new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ExecutionResponse(ex);
            }

            return response;
        }

        public IExecutionResponse AtualizarTagMobileNovoItem(int codPedido)
        {
            IExecutionResponse response;

            string novaTag = null;
            try
            {
                var pedido = SelecionarValidacaoInternal(codPedido);
                if (pedido == null) throw new DBKeyNotFoundException(codPedido.ToString());

                // Worked cases: null or empty becomes "M-NV". "M-NV" stays as it is and nothing is
                // saved. Any other tag, such as "M-P" after processing, becomes "M-P2", and even
                // "M-P2" is rewritten to itself and saved.
                if (String.IsNullOrEmpty(pedido.TAG))
                {
                    novaTag = "M-NV";
                }
                else if (pedido.TAG != "M-NV")
                {
                    novaTag = "M-P2";
                }

                if (novaTag != null)
                {
                    // This log line also records VALORTOTAL, unlike the other tag updates.
                    Logger?.WriteInfo($"Pedido {pedido.CODIGO} - tag: '{pedido.TAG}' nova: '{novaTag}' - {pedido.VALORTOTAL}.");
                    pedido.TAG = novaTag;
                    Options.Unit.Pedido.Modify(pedido);
                }
                response = new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ExecutionResponse(ex);
            }

            return response;
        }

        public IExecutionResponse AtualizarTagMobileProcessado(int codPedido)
        {
            IExecutionResponse response;

            string novaTag = null;
            // Only these two tags move to "M-P". A null tag is compared as an empty string and,
            // like "M-P" or any other tag, leaves the order unsaved.
            var tagMobile = new[] {"M-NV", "M-P2"};
            try
            {
                var pedido = SelecionarValidacaoInternal(codPedido);
                if (pedido == null) throw new DBKeyNotFoundException(codPedido.ToString());

                if (tagMobile.Contains(pedido.TAG ?? ""))
                {
                    novaTag = "M-P";
                }

                if (novaTag != null)
                {
                    Logger?.WriteInfo($"Pedido {pedido.CODIGO} - tag: '{pedido.TAG}' nova: '{novaTag}'.");
                    pedido.TAG = novaTag;
                    Options.Unit.Pedido.Modify(pedido);
                }

                response = new ExecutionResponse();
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ExecutionResponse(ex);
            }

            return response;
        }
    }
}
