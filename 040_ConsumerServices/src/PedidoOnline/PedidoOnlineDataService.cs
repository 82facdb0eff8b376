/*
 * Lists online orders that are waiting to be handled and maps each one to a PedidoOnlineViewModel;
 * it also links an order's buyer to an existing contact. MeldaNia orders come from the
 * MELDANIAPEDIDO table in this.Db. DeliveryHub orders come from the data service that SrvCreator
 * creates for each call. RetornaListaPedidosPendentes sends each call to exactly one private list
 * builder, chosen by the provider number, then loads the scheduled-order alert lead time into a
 * static view-model property. The SelecionarPedido methods load a single order by key, and
 * TentarLocalizarCliente reads the order's stored JSON to find the matching contact. Listing is
 * not read-only: hub orders that are already integrated get resolved while the list is built.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Config;
using Consumer.Services.PedidoOnline.Integracoes.Providers;
using Consumer.Utils.Extensions.Logging;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using Newtonsoft.Json;
using CALVONO.Common;
using CALVONO.Consumer.Data.Context;
using PedidoModel = DeliveryIntegration.Domain.Models.PedidoModel;
using MdPedidoDto = MeldaNia.Dto.MdPedidoDto;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.PedidoOnline {

    /// <summary>
    /// Db and Logger come from ServiceContext. Logger can be null, so every log call here uses the
    /// null-conditional operator, and the two SelecionarPedido methods do not log at all.
    /// </summary>
    public class PedidoOnlineDataService : ServiceContext {

        /// <summary>
        /// Returns the code of an existing contact for the buyer of the selected order, or a null
        /// model when none is found, the order is null, or the origin is neither MeldaNia nor
        /// DeliveryHub. Exceptions are logged and returned inside the response rather than thrown.
        /// </summary>
        public SingleResponse<int?> TentarLocalizarCliente(PedidoOnlineViewModel PedidoSelecionado) {
            try {
                if (PedidoSelecionado == null) {
                    // A null order counts as a successful lookup with no contact, not as an error.
                    return new SingleResponse<int?>((int?)null);
                }

                CONTATOS cliente = null;

                if (PedidoSelecionado.OrigemPedido == OrigemPedidoOnline.MeldaNia) {
                    // A malformed or null Json, or a missing MdClienteDto, throws below and
                    // reaches the catch, so the caller gets an error response instead of an
                    // exception.
                    MdPedidoDto Pedido = JsonConvert.DeserializeObject<MdPedidoDto>(PedidoSelecionado.Json);
                    var keyCodigoConsumidor = Pedido.CodigoConsumidor.ToString();
                    var email = Pedido.MdClienteDto.Email;
                    // The phone is passed through Helper.FormatarTelefone before the lookup, but
                    // the email is matched as stored in the order. An empty result from either one
                    // skips that lookup.
                    var telefone = Helper.FormatarTelefone(Pedido.MdClienteDto.Telefone01);

                    // An active link for this MeldaNia consumer code wins over any email or phone
                    // match. Links with DATADELETE set are ignored, so a deleted link lets the
                    // lookup fall through to email and phone.
                    CLIENTEINTEGRACAO clienteIntegracao = this.Db.CLIENTEINTEGRACAO.FirstOrDefault(x => x.ORIGEM == "meldania" && x.CODIGOINTEGRACAO == keyCodigoConsumidor && !x.DATADELETE.HasValue); //Consumidor.extensao_integradores - Localiza o cliente front pelo codigo do meldania
                    if (clienteIntegracao != null) {
                        cliente = clienteIntegracao.CONTATOS;
                    }
                    else {
                        // Email is tried first. Phone is consulted only when email was empty or
                        // matched no contact.
                        if (cliente == null && !string.IsNullOrEmpty(email)) { //Localiza o cliente front pelo email
                            cliente = this.Db.CONTATOS.RetornarPrimeiroClientePorEmail(Pedido.MdClienteDto.Email);
                        }

                        if (cliente == null && !string.IsNullOrEmpty(telefone)) { //Localiza o cliente front pelo telefone
                            cliente = this.Db.CONTATOS.RetornarPrimeiroClientePorTelefone(telefone);
                        }

                        // A contact found by email or phone is offered only if no active
                        // "meldania" link points to it yet. Otherwise two MeldaNia consumers would
                        // map to the same contact, so the result is cleared and the caller gets
                        // null.
                        if (cliente != null) { //Se encontrou cliente, verifica se o cliente já esta vinculado a algum outro cliente integração
                            if (this.Db.CLIENTEINTEGRACAO.Any(x => x.CODIGOCONTATO == cliente.CODIGO && x.ORIGEM == "meldania" && !x.DATADELETE.HasValue)) {
                                cliente = null; //Cliente vinculado a outro cliente integração, anula a variavel client
                            }
                        }
                    }
                }
                else if (PedidoSelecionado.OrigemPedido == OrigemPedidoOnline.DeliveryHub) {
                    var pedido = JsonConvert.DeserializeObject<PedidoModel>(PedidoSelecionado.Json);
                    // For DeliveryHub orders, Customer.LocalId is used directly as the contact
                    // CODIGO, with no email or phone fallback. A null Customer throws and is
                    // caught below.
                    var keyCodigoConsumidor = pedido.Customer.LocalId;

                    // Contacts with DATADELETE set are excluded, so a soft-deleted contact yields
                    // a null model.
                    cliente = this.Db.CONTATOS.FirstOrDefault(x => x.CODIGO == keyCodigoConsumidor && !x.DATADELETE.HasValue);
                }

                // Any origin other than MeldaNia or DeliveryHub leaves cliente null and ends here
                // with a null model.
                if (cliente != null) {
                    return new SingleResponse<int?>(cliente.CODIGO);
                }
                else {
                    return new SingleResponse<int?>((int?)null);
                }
            } catch (Exception ex) {
                //Grava Log
                this.Logger?.WriteException(ex);
                // The returned response carries the exception, so callers must check it rather
                // than wrap this call in try/catch.
                return new SingleResponse<int?>(ex);
            }
        }

        /// <summary>
        /// Builds the pending-order list for a single provider branch. Provider 6 takes the
        /// MeldaNia path, 4 and 9 take their DeliveryHub paths, and any other value falls back to
        /// the api provider. A failure in a branch is recorded in ErrorMessages, Exception and
        /// Area. It leaves the list empty instead of aborting, so the alert lead time is still
        /// loaded afterwards.
        /// </summary>
        public SingleResponse<RetornoPedidosOnline> RetornaListaPedidosPendentes(short provider) {
            // Area starts as Sucesso, and only a failing branch overwrites it. A caller can read
            // Area as the source of the failure.
            var response = new SingleResponse<RetornoPedidosOnline>();
            response.Model = new RetornoPedidosOnline {
                Area = AreaPedidoOnline.Sucesso
            };

            List<PedidoOnlineViewModel> ListaPedidos = new List<PedidoOnlineViewModel>();

            bool flagSucesso = true;
            List<string> ErrorMessages = new List<string>();

            // Only one branch runs per call, so a caller that needs several providers must call
            // this once per provider.
            if (provider == 6) {
                List<PedidoOnlineViewModel> ListaPedidosMeldaNia;
                //Consulta a lista de pedidos pendentes do MeldaNia
                try {
                    ListaPedidosMeldaNia = ListarPedidosPendentesMeldaNiaInternal();
                    ListaPedidos.AddRange(ListaPedidosMeldaNia);
                }
                catch (Exception ex) {
                    flagSucesso = false;
                    ErrorMessages.Add(ex.Message);
                    response.Exception = ex;
                    // A MeldaNia failure sets ErroMeldaNia unconditionally, because Area is still
                    // Sucesso when this branch runs.
                    response.Model.Area = AreaPedidoOnline.ErroMeldaNia;
                    //Grava Log
                    this.Logger?.WriteException(ex);
                }
            }

            else if (provider == 4) {
                List<PedidoOnlineViewModel> ListaPedidosMeldaNia;
                //Consulta a lista de pedidos pendentes do Ifood
                try {
                    ListaPedidosMeldaNia = ListarPedidosPendentesIFoodInternal();
                    ListaPedidos.AddRange(ListaPedidosMeldaNia);
                }
                catch (Exception ex) {
                    flagSucesso = false;
                    ErrorMessages.Add(ex.Message);
                    response.Exception = ex;
                    // Area is still Sucesso here, since no other branch has run. For example, a
                    // provider 4 failure compares Sucesso != Sucesso, gets false, and sets
                    // ErroIFood. The ErroVarias arm is chosen only if Area was already changed.
                    response.Model.Area = (response.Model.Area != AreaPedidoOnline.Sucesso ? AreaPedidoOnline.ErroVarias : AreaPedidoOnline.ErroIFood);
                    //Grava Log
                    this.Logger?.WriteException(ex);
                }
            }
            else if (provider == 9) {
                List<PedidoOnlineViewModel> ListaPedidosDidi;
                //Consulta a lista de pedidos pendentes do Didi
                try {
                    ListaPedidosDidi = ListarPedidosPendentesDidiInternal();
                    ListaPedidos.AddRange(ListaPedidosDidi);
                }
                catch (Exception ex) {
                    flagSucesso = false;
                    ErrorMessages.Add(ex.Message);
                    response.Exception = ex;
                    // The same rule applies to provider 9: with Area still Sucesso, a failure here
                    // also reports ErroIFood.
                    response.Model.Area = (response.Model.Area != AreaPedidoOnline.Sucesso ? AreaPedidoOnline.ErroVarias : AreaPedidoOnline.ErroIFood);
                    //Grava Log
                    this.Logger?.WriteException(ex);
                }
            }
            else {
                List<PedidoOnlineViewModel> ListaPedidosApi;
                //Consulta a lista de pedidos pendentes dos provedores do tipo api
                try {
                    ListaPedidosApi = ListarPedidosPendentesApiInternal();
                    ListaPedidos.AddRange(ListaPedidosApi);
                }
                catch (Exception ex) {
                    flagSucesso = false;
                    ErrorMessages.Add(ex.Message);
                    response.Exception = ex;
                    // Every provider number other than 6, 4 and 9 lands here, and a failure
                    // reports ErroDemais.
                    response.Model.Area = (response.Model.Area != AreaPedidoOnline.Sucesso ? AreaPedidoOnline.ErroVarias : AreaPedidoOnline.ErroDemais);
                    //Grava Log
                    this.Logger?.WriteException(ex);
                }
            }

            //Carrega o tempo de antecedencia para alarme de pedidos agendados
            try {
                // The configuration service shares this Db context and Logger instead of opening
                // its own.
                var configuracaoService = new Consumer.Services.Config.ConfiguracaoService(this.Logger, this.Db);
                var response2 = configuracaoService.RetornarConfiguracao<int>(ParametrosEnum.PedidosAgendadosAlertaEmMinutos);

                // TempoAntecedenciaParametro is static, so the value is shared by every view model
                // and overwritten on each call. If loading throws, the previous value stays in
                // place.
                PedidoOnlineViewModel.TempoAntecedenciaParametro = response2.Model;
            }
            catch (Exception ex) {
                // A failure here sets Success to false but leaves Area and Exception untouched, so
                // Area can still read Sucesso while Success is false.
                flagSucesso = false;
                ErrorMessages.Add(ex.Message);
                //Grava Log
                this.Logger?.WriteException(ex);
            }

            response.Success = flagSucesso;
            // After a branch failure this list is empty, because AddRange never ran. The caller
            // still receives a model rather than null.
            response.Model.Pedidos = ListaPedidos;
            response.ErrorMessages = ErrorMessages;

            return response;
        }

        /// <summary>
        /// Returns a null model when no MELDANIAPEDIDO row has the given MeldaNia code.
        /// AsNoTracking keeps the loaded row out of the context's change tracker.
        /// </summary>
        public SingleResponse<PedidoOnlineViewModel> SelecionarPedidoMeldaNia(long codPedMD) {
            // Loads a single MeldaNia order by its numeric MeldaNia code and builds it the same
            // way as the pending-list builder. Both mappings must be changed together.
            try {
                PedidoOnlineViewModel pedido = null;

                MELDANIAPEDIDO pedidoMeldaNia = this.Db.MELDANIAPEDIDO.AsNoTracking()
                                                                      .Where(r => r.CODIGOPEDIDOMELDANIA == codPedMD)
                                                                      .FirstOrDefault();
                if (pedidoMeldaNia != null) {
                    // The order time is DataEfetuado from the order JSON, or DATAINSERT when that
                    // is null, converted by FromBrasiliaTimeToLocal. ProviderId is fixed at 6, and
                    // ProviderName is the name of enum value 6 of OrderOriginProvider.
                    pedido = new PedidoOnlineViewModel {
                        CodigoPedido = pedidoMeldaNia.GUIDPEDIDOMELDANIA,
                        ProviderId = 6,
                        ProviderName = ((OrderOriginProvider)6).ToString(),
                        DataHoraPedido = (JsonConvert.DeserializeObject<MdPedidoDto>(pedidoMeldaNia.JSON).DataEfetuado ?? pedidoMeldaNia.DATAINSERT).FromBrasiliaTimeToLocal(),
                        Json = pedidoMeldaNia.JSON,
                        OrigemPedido = OrigemPedidoOnline.MeldaNia,
                        Status = MeldaNiaIntegracaoService.RetornaDescricaoStatusMeldaNia(pedidoMeldaNia.STATUS.ToInt32())
                    };
                }

                return new SingleResponse<PedidoOnlineViewModel>(pedido);
            }
            catch (Exception ex) {
                // Unlike TentarLocalizarCliente, this method does not log the exception before
                // returning it.
                return new SingleResponse<PedidoOnlineViewModel>(ex);
            }
        }

        /// <summary>
        /// Loads one hub order through SelectWithIncludes and returns a null model when none is
        /// found. Status is always "Novo pedido" whatever the stored status is, and Json falls back
        /// to an empty string when no JSON record is attached.
        /// </summary>
        public SingleResponse<PedidoOnlineViewModel> SelecionarPedidoDeliveryHub(int idOrderInteg) {
            try {
                PedidoOnlineViewModel pedido = null;

                OrderIntegration orderIntegration = SrvCreator.CriarDeliveryHubDataService().SelectWithIncludes(idOrderInteg);
                if (orderIntegration != null) {
                    pedido = new PedidoOnlineViewModel {
                        CodigoPedido = orderIntegration.ID.ToString(),
                        DataHoraPedido = orderIntegration.INSERTEDAT,
                        Json = orderIntegration.JSON?.PROCESSEDJSON ?? "",
                        OrigemPedido = OrigemPedidoOnline.DeliveryHub,
                        Status = "Novo pedido"
                    };

                    // The provider ID and name come from the linked provider record when it is
                    // present. Otherwise only the PROVIDERORIGIN number is set and ProviderName
                    // stays unset.
                    if (orderIntegration.DELIVERYHUBPROVIDER != null) {
                        pedido.ProviderId = orderIntegration.DELIVERYHUBPROVIDER.ID;
                        pedido.ProviderName = orderIntegration.DELIVERYHUBPROVIDER.NAME;
                    }
                    else {
                        pedido.ProviderId = orderIntegration.PROVIDERORIGIN;
                    }
                }

                return new SingleResponse<PedidoOnlineViewModel>(pedido);
            }
            catch (Exception ex) {
                return new SingleResponse<PedidoOnlineViewModel>(ex);
            }
        }

        //Monta a lista de pedidos pendentes do MeldaNia
        private List<PedidoOnlineViewModel> ListarPedidosPendentesMeldaNiaInternal() {
            //MELDANIAPEDIDO
            return this.Db.MELDANIAPEDIDO.AsNoTracking()
                                         .Where(p => p.CODIGOPEDIDOCONSUMER == null && p.DATADELETE == null)
                                         .ToList()
                                         .Select(p => new PedidoOnlineViewModel {
                                             CodigoPedido = p.GUIDPEDIDOMELDANIA,
                                             ProviderId = 6,
                                             ProviderName = ((OrderOriginProvider)6).ToString(),
                                             DataHoraPedido = (JsonConvert.DeserializeObject<MdPedidoDto>(p.JSON).DataEfetuado ?? p.DATAINSERT).FromBrasiliaTimeToLocal(),
                                             Json = p.JSON,
                                             OrigemPedido = OrigemPedidoOnline.MeldaNia,
                                             Status = MeldaNiaIntegracaoService.RetornaDescricaoStatusMeldaNia(p.STATUS.ToInt32())
                                         })
                                         .ToList();
        }

        //Monta a lista de pedidos pendentes do Ifood
        private List<PedidoOnlineViewModel> ListarPedidosPendentesIFoodInternal() {
            // The result is built in a fixed order: waiting orders first, then cancellations, then
            // disputes, each group in the order the hub service returns it.
            List<PedidoOnlineViewModel> retorno = new List<PedidoOnlineViewModel>();
            var deliveryHubService = SrvCreator.CriarDeliveryHubDataService();

            // These are waiting orders for provider 4. A null result from the service is treated
            // as empty.
            var listaPedidosDH = deliveryHubService.ListaOrderIntegration(4, StatusOrderIntegration.WaitingReception);
            if (listaPedidosDH != null) {
                foreach (var item in listaPedidosDH) {
                    // Only orders not yet integrated are listed. An integrated order still marked
                    // as waiting is resolved through ResolverPedido instead, so building this list
                    // writes to the hub. An exception there aborts the whole list.
                    if (!item.ISINTEGRATED) {
                        retorno.Add(new PedidoOnlineViewModel() {
                            CodigoPedido = item.ID.ToString(),

                            ProviderId = item.PROVIDERORIGIN,
                            ProviderName = item.DELIVERYHUBPROVIDER?.NAME,

                            DataHoraPedido = item.INSERTEDAT,
                            Json = item.JSON?.PROCESSEDJSON ?? "",
                            JsonOriginal = item.JSON?.ORIGINALJSON ?? "",
                            OrigemPedido = OrigemPedidoOnline.DeliveryHub,
                            Status = "Novo pedido"
                        });
                    }
                    else {
                        //Antes de retornar caso já esteja integrado... resolve o pedido
                        deliveryHubService.ResolverPedido(item.ID);
                    }
                }
            }

            //codigo para cancelamentos
            var listaPedidosDHCancelamento = deliveryHubService.ListaOrderIntegration(4, StatusOrderIntegration.Cancelled);
            // Every cancelled order is listed, integrated or not. ProviderId is not set here, and
            // Json and JsonOriginal can be null because there is no empty-string fallback.
            if (listaPedidosDHCancelamento != null) {
                foreach (var item in listaPedidosDHCancelamento) {
                    // The local order id is shown only when the order is integrated and has a
                    // linked LOCALORDERID. For example, ISINTEGRATED true with LOCALORDERID 1520
                    // gives CodigoPedido "1520" and CancelamentoStatus "Integrado". An integrated
                    // order with no LOCALLINK falls back to the hub ID and an empty status.
                    retorno.Add(new PedidoOnlineViewModel() {
                        CodigoPedido = (item.ISINTEGRATED && item.LOCALLINK != null && item.LOCALLINK.LOCALORDERID != null ? item.LOCALLINK.LOCALORDERID.ToString() : item.ID.ToString()),
                        DataHoraPedido = item.INSERTEDAT,
                        Json = item.JSON?.PROCESSEDJSON,
                        JsonOriginal = item.JSON?.ORIGINALJSON,
                        OrigemPedido = OrigemPedidoOnline.DeliveryHub,
                        ProviderName = item.DELIVERYHUBPROVIDER?.NAME,
                        Status = "Cancelado",
                        CancelamentoStatus = (item.ISINTEGRATED && item.LOCALLINK != null && item.LOCALLINK.LOCALORDERID != null ? "Integrado" : "")
                    });
                }
            }

            //codigo para disputas
            var listaPedidosDHDisputa = deliveryHubService.ListaOrderIntegration(4, StatusOrderIntegration.DisputePosponed);
            // Disputed orders use the same CodigoPedido and CancelamentoStatus rule as
            // cancellations. JsonOriginal is left unset.
            if (listaPedidosDHDisputa != null) {
                foreach (var item in listaPedidosDHDisputa) {
                    // A dispute is dated by UPDATEDAT when set, so it sorts by its last change
                    // rather than by when it arrived.
                    retorno.Add(new PedidoOnlineViewModel() {
                        CodigoPedido = (item.ISINTEGRATED && item.LOCALLINK != null && item.LOCALLINK.LOCALORDERID != null ? item.LOCALLINK.LOCALORDERID.ToString() : item.ID.ToString()),
                        DataHoraPedido = item.UPDATEDAT ?? item.INSERTEDAT,
                        Json = item.JSON?.PROCESSEDJSON,
                        OrigemPedido = OrigemPedidoOnline.DeliveryHub,
                        ProviderName = item.DELIVERYHUBPROVIDER?.NAME,
                        Status = "Disputa",
                        CancelamentoStatus = (item.ISINTEGRATED && item.LOCALLINK != null && item.LOCALLINK.LOCALORDERID != null ? "Integrado" : "")
                    });
                }
            }

            return retorno;
        }

        /// <summary>
        /// Builds provider 9's list the same way as provider 4's: waiting orders, with integrated
        /// ones resolved instead of listed, then cancellations. No dispute list is queried for this
        /// provider.
        /// </summary>
        private List<PedidoOnlineViewModel> ListarPedidosPendentesDidiInternal() {
            List<PedidoOnlineViewModel> retorno = new List<PedidoOnlineViewModel>();
            var deliveryHubService = SrvCreator.CriarDeliveryHubDataService();

            var listaPedidosDH = deliveryHubService.ListaOrderIntegration(9, StatusOrderIntegration.WaitingReception);

            if (listaPedidosDH != null) {
                foreach (var item in listaPedidosDH) {
                    // Integrated waiting orders are resolved here rather than listed, as in the
                    // provider 4 builder.
                    if (!item.ISINTEGRATED) {
                        retorno.Add(new PedidoOnlineViewModel() {
                            CodigoPedido = item.ID.ToString(),

                            ProviderId = item.PROVIDERORIGIN,
                            ProviderName = item.DELIVERYHUBPROVIDER?.NAME,

                            DataHoraPedido = item.INSERTEDAT,
                            Json = item.JSON?.PROCESSEDJSON ?? "",
                            JsonOriginal = item.JSON?.ORIGINALJSON ?? "",
                            OrigemPedido = OrigemPedidoOnline.DeliveryHub,
                            Status = "Novo pedido"
                        });
                    }
                    else {
                        //Antes de retornar caso já esteja integrado... resolve o pedido
                        deliveryHubService.ResolverPedido(item.ID);
                    }
                }
            }

            //codigo para cancelamentos
            var listaPedidosDHCancelamento = deliveryHubService.ListaOrderIntegration(9, StatusOrderIntegration.Cancelled);
            if (listaPedidosDHCancelamento != null) {
                foreach (var item in listaPedidosDHCancelamento) {
                    // CodigoPedido and CancelamentoStatus follow the same integrated-and-linked
                    // rule as the provider 4 cancellations.
                    retorno.Add(new PedidoOnlineViewModel() {
                        CodigoPedido = (item.ISINTEGRATED && item.LOCALLINK != null && item.LOCALLINK.LOCALORDERID != null ? item.LOCALLINK.LOCALORDERID.ToString() : item.ID.ToString()),
                        DataHoraPedido = item.INSERTEDAT,
                        Json = item.JSON?.PROCESSEDJSON,
                        JsonOriginal = item.JSON?.ORIGINALJSON,
                        OrigemPedido = OrigemPedidoOnline.DeliveryHub,
                        ProviderName = item.DELIVERYHUBPROVIDER?.NAME,
                        Status = "Cancelado",
                        CancelamentoStatus = (item.ISINTEGRATED && item.LOCALLINK != null && item.LOCALLINK.LOCALORDERID != null ? "Integrado" : "")
                    });
                }
            }

            return retorno;
        }

        //Monta a lista de pedidos pendentes dos provedores do tipo api
        private List<PedidoOnlineViewModel> ListarPedidosPendentesApiInternal() {
            List<PedidoOnlineViewModel> retorno = new List<PedidoOnlineViewModel>();

            // A null api provider means there is nothing to query, so an empty list is returned
            // and RetornaListaPedidosPendentes still reports success.
            var itemApi = SrvCreator.CriarApiProvider();

            if (itemApi == null) {
                return retorno;
            }

            var deliveryHubService = SrvCreator.CriarDeliveryHubService();
            var deliveryHubDataService = SrvCreator.CriarDeliveryHubDataService();

            // The provider number comes from the api provider's Id rather than a fixed value. Only
            // waiting orders are read: no cancellations or disputes.
            var listaPedidosDH = deliveryHubDataService.ListaOrderIntegration(itemApi.Id, StatusOrderIntegration.WaitingReception);
            if (listaPedidosDH != null) {
                foreach (var item in listaPedidosDH) {
                    if (!item.ISINTEGRATED) {
                        // Api orders get neither ProviderName nor JsonOriginal. ProviderId is
                        // taken from PROVIDERORIGIN.
                        retorno.Add(new PedidoOnlineViewModel() {
                            CodigoPedido = item.ID.ToString(),

                            ProviderId = item.PROVIDERORIGIN,

                            DataHoraPedido = item.INSERTEDAT,
                            Json = item.JSON?.PROCESSEDJSON ?? "",
                            OrigemPedido = OrigemPedidoOnline.DeliveryHub,
                            Status = "Novo pedido"
                        });
                    }
                    else {
                        //Antes de retornar caso já esteja integrado... resolve o pedido
                        deliveryHubDataService.ResolverPedido(item.ID);
                    }
                }
            }

            // The list may be empty when the service returns null or every waiting order was
            // already integrated.
            return retorno;
        }
    }
}
