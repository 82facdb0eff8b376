/*
 * Private helpers of the order-integration service that turn stored integration data into display
 * models and printable receipt text. SelecionarIntegracaoInfoDeliveryHubInternal loads a
 * DeliveryHub order together with its faulty items and maps it into an IntegracaoInfoModel. The
 * two Exibir helpers deserialize an order JSON and pass it to a receipt formatter. These receipt
 * helpers do not throw: they log the error and return a fixed error text, which the caller stores
 * as the receipt. The DeliveryHub receipt also lists the order's event history, read from the
 * OrderIntegration the caller has already loaded.
 */
using Consumer.Resources.App.Forms;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.IntegracaoPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;
using MeldaNia.Dto;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.V20.Pedidos
{
    public partial class IntegracaoPedidoService : ServiceUnit
    {
        private IntegracaoInfoModel SelecionarIntegracaoInfoDeliveryHubInternal(int codPedido)
        {
            var orderResponse = SrvCreator?.CriarDeliveryHubDataService()
                                           .BuscarOrderIntegrationPorPedidoItensErro(codPedido);

            // Anything thrown here propagates to ObterInfoIntegracao, whose catch returns it as a
            // failed response.
            orderResponse.ThrowWhenFalse();

            var order = orderResponse.Model;

            var model = new IntegracaoInfoModel
            {
                ProvedorOrigem = new ProvedorOrigemModel
                {
                    Codigo = order.PROVIDERORIGIN,
                    Nome = order.DELIVERYHUBPROVIDER?.NAME
                },
                Cancelado = order.ISCANCELED,
                PermiteEntrega = order.ISSHIPPABLE,
                ItensNaoIntegrados = new List<ItemNaoIntegradoModel>(),
                EmDisputa = order.STATUSORDER == StatusOrderIntegration.HandshakeRequested
            };

            // Each faulty item becomes one entry. An order without fault items yields an empty
            // list, not null.
            foreach (var item in order.FAULTITEMS)
            {
                model.ItensNaoIntegrados.Add(MapperIntegracao.MapItemNaoIntegrado(item));
            }

            return model;
        }

        private string ExibirPedidoMeldaNia(string pedidoJson)
        {
            string retorno;

            try
            {
                // A payload that cannot be deserialized lands in the catch below, and the caller
                // gets the error text in place of a receipt.
                MdPedidoDto pedidoModel = JsonConvert.DeserializeObject<MdPedidoDto>(pedidoJson);

                Formatadores.FormatadorCupomMeldaNia formatadorImpressao = new Formatadores.FormatadorCupomMeldaNia();

                retorno = formatadorImpressao.FormatarPedido(pedidoModel).ToString();
            }
            catch(Exception ex)
            {
                Logger?.WriteException(ex);
                retorno = "Erro ao gerar o cupom";
            }           

            return retorno;
        }

        private string ExibirPedidoDeliveryHub(string pedidoJson, OrderIntegration order)
        {
            string retorno;

            try
            {
                var pedidoModel = JsonConvert.DeserializeObject<PedidoModel>(pedidoJson);

                var formatadorImpressao = new Formatadores.FormatadorCupomDeliveryHub();

                var pedidoFormatado = formatadorImpressao.FormatarPedido(pedidoModel);

                // A blank line separates the formatted order from the status history heading.
                pedidoFormatado.AppendLine();
                pedidoFormatado.AppendLine(PedidoEditRes.HistoricoStatus);

                // Events are printed oldest first by INSERTEDAT. Each line holds the timestamp and
                // the description of the status enum value.
                foreach (var evt in order.EVENTS.OrderBy(e => e.INSERTEDAT))
                {
                    var status = ((StatusOrderIntegration)evt.STATUSORDER).GetDescription();

                    pedidoFormatado.AppendLine($"{evt.INSERTEDAT} - {status}");

                    // The cheap substring test means only events whose DETAILS mention
                    // HANDSHAKE_CODE are parsed as JSON. If such a DETAILS text is not valid JSON,
                    // the exception replaces the whole receipt with the error text.
                    if (evt.DETAILS?.Contains("HANDSHAKE_CODE") == true)
                    {
                        var handshakeCode = JObject.Parse(evt.DETAILS)["HANDSHAKE_CODE"].ToString();

                        pedidoFormatado.AppendLine();
                        pedidoFormatado.AppendLine("Código de devolução: " + handshakeCode);
                        pedidoFormatado.AppendLine();
                    }
                }

                retorno = pedidoFormatado.ToString();
            }
            catch (JsonReaderException ex)
            {
                Logger?.WriteException(ex);
                Logger?.WriteInfo(pedidoJson);

                retorno = "Erro ao gerar o cupom (JSON)";
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                retorno = "Erro ao gerar o cupom";
            }

            return retorno;
        }
    }
}
