/*
 * Reads the fiscal documents tied to orders. It can return the latest NFCE or NFE for an order,
 * taking the highest CODIGO as the latest. It can also check whether a set of orders has NFe rows
 * in the situations listed as rejected. Each method reports missing data and errors through the
 * response's success flag and message instead of exceptions. For a single order, the rejection
 * check defers to VerificarEmissaoNotaValida. The order counts as rejected only when that call
 * succeeds with a false model.
 */
using Consumer.Services.Config;
using Consumer.Services.FilaMensagem;
using Consumer.Services.V20;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;
using Consumer.Services.Contato;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Microsoft.IdentityModel.Tokens;
using System.Web;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.Pedido
{
    /// <summary>
    /// Reune uma série de operações para manipulação de Pedido
    /// </summary>
    public partial class PedidoService : ServiceContext
    {
        /// <summary>
        /// Seleciona a ultima NFCe emitida do pedido no sistema
        /// </summary>s
        public SingleResponse<NFCE> SelecionarUltimaNFCe(int codPedido)
        {
            SingleResponse<NFCE> response = null;
            try
            {
                // Orders by descending CODIGO so FirstOrDefault picks the newest note.
                // AsNoTracking means the returned entity is not tracked by the context.
                var nfCE = Db.NFCE.AsNoTracking().Where(r => r.PEDIDO == codPedido).OrderByDescending(o => o.CODIGO).FirstOrDefault();
                if (nfCE == null)
                {
                    // An order with no NFCE yields Success false with a message rather than a null
                    // model in a successful response.
                    response = new SingleResponse<NFCE>(false, "Pedido não tem nenhuma nfce emitida.");
                    return response;
                }

                response = new SingleResponse<NFCE>
                {
                    Model = nfCE
                };
            }
            catch (Exception ex)
            {
                // The innermost exception message is appended so the caller sees the root cause,
                // not the wrapper.
                response = new SingleResponse<NFCE>(false, $"Erro ao consultar a NFCe do pedido {codPedido}: " + ex.GetInnerMostExceptionMessage());

            }

            return response;
        }

        /// <summary>
        /// Verificar se um pedido já possui nota emitida sem rejeição
        /// </summary>s
        public SingleResponse<bool> VerificarEmissaoNFeRejeitada(List<int> codPeds)
        {
            // These are the situation codes counted as rejected. Their type is short? to match
            // CODIGOSITUACAO in the Contains comparison.
            var situacoesRejeitada = new List<short?>() { 0, 8888 };
            SingleResponse<bool> response;
            try
            {
                // Both Contains calls become IN lists in the query. Any matching row across the
                // given orders enters the branch.
                if (Db.NFE.Where(r => codPeds.Contains(r.CODIGOPEDIDO.Value) && situacoesRejeitada.Contains(r.CODIGOSITUACAO)).Count() > 0)
                {
                    // With several orders, one rejected row marks the whole set as rejected. With
                    // a single order, VerificarEmissaoNotaValida decides.
                    if (codPeds.Count == 1)
                    {
                        response = VerificarEmissaoNotaValida(codPeds[0]);
                        // A failed check, or one that returns true, falls through to the "not
                        // rejected" result below.
                        if (response.Success && !response.Model)
                        {
                            response = new SingleResponse<bool>() { Message = string.Format("O(s) Pedido(s) possui(em) nota rejeitada/indefinida.", ""), Model = true };
                            return response;
                        }
                    }
                    else
                    {
                        response = new SingleResponse<bool>() { Message = string.Format("O(s) Pedido(s) possui(em) nota rejeitada/indefinida.", ""), Model = true };
                        return response;
                    }
                }
                response = new SingleResponse<bool>() { Message = string.Format("O(s) Pedido(s) não possui(em) nota rejeitada/indefinida.", ""), Model = false };
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // Errors are logged and returned with Success false, followed by the innermost
                // exception message.
                response = new SingleResponse<bool>(false, string.Format(Consumer.Resources.Services.PedidoServiceRes.ErroNaVerificacaoSituacaoPedido) + " " + ex.GetInnerMostExceptionMessage());

            }

            return response;
        }

        /// <summary>
        /// Seleciona a ultima NFe emitida do pedido no sistema
        /// </summary>s
        public SingleResponse<CALVONO.Consumer.Data.Entities.NFE> SelecionarUltimaNFe(int codPedido)
        {
            SingleResponse<CALVONO.Consumer.Data.Entities.NFE> response = null;
            try
            {
                // Same approach as for NFCE: the highest CODIGO among the order's NFE rows is
                // returned, untracked.
                var nfe = Db.NFE.AsNoTracking().Where(r => r.CODIGOPEDIDO == codPedido).OrderByDescending(o => o.CODIGO).FirstOrDefault();
                if (nfe == null)
                {
                    response = new SingleResponse<NFE>(false, "Pedido não tem nenhuma nfe emitida.");
                    return response;
                }

                response = new SingleResponse<NFE>
                {
                    Model = nfe
                };
            }
            catch (Exception ex)
            {
                response = new SingleResponse<NFE>(false, $"Erro ao consultar a NFe do pedido {codPedido}: " + ex.GetInnerMostExceptionMessage());

            }
            return response;
        }
    }
}
