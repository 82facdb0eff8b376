/*
 * Loyalty checks for an order, following the same pattern of a unit per call with a finally
 * disconnect and errors logged into responses. VerificarResgateFidelidade first confirms the order
 * can be edited, then reads the order entity directly through the unit's repository and asks the
 * loyalty service whether its client has enough points to redeem. RetornarTransacaoFidelidade only
 * forwards to the loyalty service.
 */
using System;
using Consumer.CommonObjects.Responses;
using Consumer.Services.V20;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Promocoes;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data.Entities;
using Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;

namespace Consumer.Services.V20.Pedidos
{
    public partial class VendaHubService : HubService, IVendaHubService
    {
        public SingleResponse<InfoResgateModel> VerificarResgateFidelidade(int codPedido)
        {
            IUnitOptions unit = null;

            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);

                var pedService = Factory.CriarPedidoService(unit);
                var fideService = Factory.CriarFidelidadeService(unit);

                // A failed edit check throws here, so an order that cannot be edited yields an
                // error response and no loyalty lookup.
                pedService.VerificarEdicao(codPedido, new VerificacaoEdicaoParam()).ThrowWhenFalse();

                // Starts as not permitted; it is only upgraded when the loyalty service confirms
                // enough points.
                var modelRetorno = new InfoResgateModel(false);

                // If Find yields null, reading CODIGOCONTATOCLIENTE below throws and the catch
                // returns an error response.
                var pedido = unit.Unit.Pedido.Find(codPedido, new EFSelectOptions<PEDIDOS>(false));

                // An order without a client contact is not an error: it returns success with
                // Permite still false.
                if (!pedido.CODIGOCONTATOCLIENTE.HasValue)
                    return new SingleResponse<InfoResgateModel>(modelRetorno);

                var consultaPermissao = fideService.VerificarPontosParaResgate(pedido.CODIGOCONTATOCLIENTE.Value).ThrowWhenFalse();

                // When Model is false, the default not-permitted result is returned without a
                // client code.
                if (consultaPermissao.Model)
                {
                    modelRetorno.Permite = true;
                    modelRetorno.CodigoCliente = pedido.CODIGOCONTATOCLIENTE.Value;
                }

                return new SingleResponse<InfoResgateModel>(modelRetorno);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<InfoResgateModel>(ex);
            }
            finally
            {
                // If UnitUtils.Create throws, unit is still null here and the call is skipped, so
                // the logged error response is kept.
                unit?.Disconnect();
            }
        }

        public SingleResponse<RetornoTransacaoFidelidade> RetornarTransacaoFidelidade(int codPedido)
        {
            IUnitOptions unit = null;

            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);
                var fideService = Factory.CriarFidelidadeService(unit);

                // The loyalty service response is returned unchanged.
                return fideService.RetornarTransacao(codPedido);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                return new SingleResponse<RetornoTransacaoFidelidade>(ex);
            }
            finally
            {
                unit?.Disconnect();
            }
        }
    }
}
