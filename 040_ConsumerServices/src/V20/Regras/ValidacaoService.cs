using System;
using Consumer.Common.Db;
using CALVONO.Consumer.Data.Business;
using Consumer.Utils.Extensions;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using Consumer.Services.PedidoOnline;
using Consumer.Utils;
using Consumer.Resources.Services;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.V20.Regras
{
    public class ValidacaoService : ServiceUnit, ServiceAbstractions.Services.Regras.IValidacaoService
    {
        private const string APPENTREGADOR_INATIVO = "App Entragador inativo.";

        public override void Inicializar()
        {
            base.Inicializar();
        }
        public SingleResponse<bool> EnviarPedidoApiParceiro(int codPedido)
        {
            bool podeEnviar = false;
            try
            {

                var pedido = Options.Unit.Pedido.Find(codPedido);

                if (pedido == null)
                {
                    // An unknown order code is an error, not a plain false, and reaches the caller
                    // through the general catch below.
                    throw new DBKeyNotFoundException(codPedido);
                }
                // Only new orders (inclusion type) that came from the web menu may go to a
                // partner; every other order returns false without an error.
                if (PedidoFuncoes.RetornarTipo(pedido.NUMERO) == PedidosTipo.Inclusao && PedidoFuncoes.RetornarOrigem(pedido.CODIGOPEDIDOORIGEM) == PedidoOrigens.AppCardapio)
                {
                    var providerID = Options.CmdUnit.OrderIntegrationCmd.SelecionarProviderInfo(pedido.CODIGO)?.ProviderID;
                    // A missing provider record or null ProviderID makes the comparison false, so
                    // the order stays unsent; only providers numbered from
                    // ApiParceiro.CodigoInicialProvider upward count as partner integrations.
                    if (providerID?.GetValueOrDefault() >= ApiParceiro.CodigoInicialProvider)
                    {
                        podeEnviar = true;
                    }
                }
                return new SingleResponse<bool>(podeEnviar);
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new SingleResponse<bool>(e);
            }
        }

        public SingleResponse<bool> EnviarPedidoAppEntregador(int codPedido)
        {
            try
            {
                // The app switch is checked first so that, while the app is off, no order data is
                // read and the caller gets the quiet inactive message.
                if (!ConfiguracaoFlyweight.GetAppEntregadorConfig(false).Ativo)
                {
                    throw new RuleValidationException(APPENTREGADOR_INATIVO);
                }

                if (!Options.Unit.Delivery.VerificarDeliveryEntrega(codPedido))
                {
                    throw new RuleValidationException("Pedido não está configurado como entrega em domicílio.");
                }

                // An order whose items are all inactive has nothing for the courier to carry and
                // is refused.
                if (!Options.Unit.PedidoItem.VerificarItensAtivos(codPedido))
                {
                    throw new RuleValidationException("Pedido não possui itens ativos para envio.");
                }

                return new SingleResponse<bool>(true);
            }
            catch (RuleValidationException rule)
            {
                // The inactive-app message is expected whenever the integration is switched off,
                // so only the other rule failures are logged as alerts, keyed by order number.
                if (rule.Message != APPENTREGADOR_INATIVO)
                    Logger?.WriteAlert($"Pedido: {codPedido} - {rule.Message}");

                // A rule failure still returns true with the message attached, so callers read the
                // message rather than the flag to tell a refusal from a pass; only unexpected
                // exceptions go back as an error response.
                return new SingleResponse<bool>(true, rule.Message);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<bool>(ex);
            }
        }

        public SingleResponse<bool> FinalizarPedidoAppEntregador(int codPedido)
        {
            try
            {
                if (!ConfiguracaoFlyweight.GetAppEntregadorConfig(false).Ativo)
                {
                    throw new RuleValidationException(APPENTREGADOR_INATIVO);
                }
                // Only orders already sent to the courier app, and so holding its identifier, can
                // be finalised there.
                if (!Options.Unit.Delivery.VerificarIdAppEntregador(codPedido))
                {
                    throw new RuleValidationException("Pedido não está integrado com App Entregador.");
                }

                return new SingleResponse<bool>(true);
            }
            catch (RuleValidationException rule)
            {
                if (rule.Message != APPENTREGADOR_INATIVO)
                    Logger?.WriteAlert($"Pedido: {codPedido} - {rule.Message}");

                return new SingleResponse<bool>(true, rule.Message);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<bool>(ex);
            }
        }

        public SingleResponse<bool> ValidarEntregadorAppEntregador(int codColaborador)
        {
            try
            {
                if (!ConfiguracaoFlyweight.GetAppEntregadorConfig(false).Ativo)
                {
                    throw new RuleValidationException(APPENTREGADOR_INATIVO);
                }

                var colaborador = Options.Unit.Contato.Find(codColaborador);
                if (colaborador == null)
                {
                    // The extra empty argument fills a trailing placeholder in the resource text.
                    throw new RuleValidationException(string.Format(ContatoServiceRes.EntregadorNaoLocalizado, codColaborador, ""));
                }

                if (string.IsNullOrEmpty(colaborador.CNPJOUCPF))
                {
                    throw new RuleValidationException(string.Format(ContatoServiceRes.EntregadorNaoPossuiDocumentoValido, colaborador.NOME, colaborador.CODIGO, ""));
                }
                // A courier without an app identifier has not been synchronised with the courier
                // app yet; a missing courier record counts the same.
                if (string.IsNullOrEmpty(colaborador.ENTREGADOR?.IDENTIFICADORAPP))
                {
                    throw new RuleValidationException(string.Format(ContatoServiceRes.EntregadorNaoSincronizado, colaborador.NOME, colaborador.CODIGO, ""));
                }

                return new SingleResponse<bool>(true);
            }
            catch (RuleValidationException rule)
            {
                if (rule.Message != APPENTREGADOR_INATIVO)
                    Logger?.WriteAlert($"Entregador: {codColaborador} - {rule.Message}");

                // As with orders, a refused courier comes back as true plus a message.
                return new SingleResponse<bool>(true, rule.Message);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<bool>(ex);
            }
        }
    }
}
