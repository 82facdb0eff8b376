/*
 * Connects the point-of-sale to the MeldaNia online ordering platform. It checks whether a
 * published menu exists and copies that menu's settings into local configuration. It gates the
 * integration by a monthly free-order limit and pulls new orders either through a
 * token-authenticated polling client or through the API's pending-order query, storing each unseen
 * order as a MELDANIAPEDIDO row with its JSON. Stored orders are later turned into DataTables for
 * display, status changes are pushed back through ApiHelper.ApiMd, and order payments become
 * payments or expected payments depending on whether a cash register is open. Inicializar must run
 * before the polling and zip-code calls, and Settings must be assigned before anything that reads
 * the connection string or licence; the static ready flag is set only by InicializarServicoAsync.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Providers.Application.Models;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;
using Consumer.Services.Auth;
using Consumer.Services.Config;
using Consumer.Services.Financeiro;
using Consumer.Services.V20;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using MeldaNia.Common;
using MeldaNia.Dto;
using MeldaNia.Provider;
using MeldaNia.Provider.Models.Logistics;
using MeldaNia.Provider.Models.Polling;
using Newtonsoft.Json;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Consumer.Services.PedidoOnline.Integracoes.Providers
{
    public class MeldaNiaIntegracaoService : ServiceContext, IIntegracaoService<CALVONO.Consumer.Data.Entities.MELDANIAPEDIDO>
    {
        /// <summary>
        /// Created once in Inicializar and reused for polling and zip-code lookups; it stays null
        /// until Inicializar runs.
        /// </summary>
        private IMeldaNiaClient _meldaNiaClient;
        /// <summary>
        /// Also created lazily in Inicializar; ValidateAuthServiceInternal throws if it is still
        /// null when a token is needed.
        /// </summary>
        private IAuthService srvAuth;
        /// <summary>
        /// Monthly free-order ceiling compared with &lt;=, so a count of exactly 30 still passes
        /// and the 31st linked order blocks the integration.
        /// </summary>
        private const int MD_PEDIDOS_LIBERADOS = 30;

        /// <summary>
        /// Static, so every instance reports through Ready the outcome of the most recent
        /// InicializarServicoAsync call, whichever instance made it.
        /// </summary>
        private static bool ready;

        public PedidoOnlineSettings Settings { get; set; }
        /// <summary>
        /// Set to true only by InicializarServicoAsync when the free limit blocks startup; nothing
        /// in this class sets it back to false.
        /// </summary>
        public bool MeldaNiaGratisAtingiuLimite { get; private set; }

        public bool Ready => ready;

        public string ProviderName => "MeldaNia";

        /// <summary>
        /// Must be called before any method that reads Settings, since the connection string,
        /// licence flags and log delegate all come from it.
        /// </summary>
        public void SetPedidoOnlineSettings(PedidoOnlineSettings settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// Runs the base initialization first, then creates the client and auth service only if
        /// absent, so repeated calls keep the existing instances.
        /// </summary>
        public override void Inicializar()
        {
            base.Inicializar();
            if (_meldaNiaClient == null)
            {
                _meldaNiaClient = MeldaNiaClient.CreateClient(MeldaNiaApiConfig.GetApiSettings());
            }

            if (srvAuth == null)
            {
                srvAuth = SrvCreator.CriarAuthService();
            }
        }

        /// <summary>
        /// Guard for token-based calls; throwing here lets the caller's catch turn a missing auth
        /// service into an error response.
        /// </summary>
        private void ValidateAuthServiceInternal()
        {
            if (srvAuth == null)
            {
                throw new ArgumentNullException("AuthService", "Não foi possível iniciar o serviço de autenticação.");
            }
        }

        /// <summary>
        /// Two-step load: first asks whether a menu exists, then fetches it and writes its URL,
        /// last publication time, notification keys, menu code, chat flag and version into local
        /// configuration before setting the payment notice flag. When the menu does not exist, the
        /// existence response is converted to the menu response type so its error state is kept.
        /// Any exception is logged and returned inside the response rather than thrown.
        /// </summary>
        private async Task<SingleResponse<MdCardapioDto>> CarregarConfiguracaoInternalAsync()
        {
            try
            {
                var response = await ApiHelper.ApiMd.CardapioExiste();
                if (response?.Model == true)
                {
                    var response2 = await ApiHelper.ApiMd.ObterCardapioNovo();
                    if (response2?.Model != null)
                    {
                        var cardapio = response2.Model;

                        var srvConfigPdv = SrvCreator.CriarConfiguracaoService();
                        srvConfigPdv.Salvar(ParametrosEnum.EnderecoMeldania, cardapio.Url);
                        // DataUltimaPublicacao is read with .Value, so a menu without that date
                        // throws here and the catch below returns the exception; the keys saved
                        // before this line stay saved.
                        srvConfigPdv.Salvar(ParametrosEnum.MdUltimaPublicacao, cardapio.DataUltimaPublicacao.Value.ToString());
                        srvConfigPdv.Salvar(ParametrosEnum.OneSignalAppId, Helper.ToStringOrEmptyString(cardapio.OneSignalAppId));
                        srvConfigPdv.Salvar(ParametrosEnum.OneSignalRestApiKey, Helper.ToStringOrEmptyString(cardapio.OneSignalRestApiKey));
                        srvConfigPdv.Salvar(ParametrosEnum.MdCodigoCardapio, cardapio.Codigo.ToString());
                        srvConfigPdv.Salvar(ParametrosEnum.MdHabilitarChat, cardapio.HabilitarChat.ToString());
                        // A missing version is saved as null rather than skipped.
                        srvConfigPdv.Salvar(ParametrosEnum.MeldaniaVersao, cardapio.MeldaniaVersao?.ToString());

                        // Runs after the keys are written so the notice flag reflects the menu
                        // just fetched.
                        VerificarComunicadoPagSeguro(cardapio, srvConfigPdv);
                        return new SingleResponse<MdCardapioDto>(cardapio);
                    }

                    // A failed response carrying a message is logged, then returned unchanged to
                    // the caller.
                    if (!response2.Success && response2?.Message != null)
                    {
                        Logger?.WriteError($"ApiHelper.ApiMd.ObterCardapioNovo: {response2?.Message}");
                    }
                    return response2;
                }

                if (!response.Success && response?.Message != null)
                {
                    Logger?.WriteError($"ApiHelper.ApiMd.CardapioExiste: {response?.Message}");
                }
                // Converts the bool response so a false or failed existence check surfaces as a
                // menu response without a model.
                return response.ToSingleResponse<MdCardapioDto>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<MdCardapioDto>(ex);
            }
        }

        /// <summary>
        /// Refreshes only the stored version key from the current menu; unlike the full load it
        /// does not check existence first and leaves the other keys untouched.
        /// </summary>
        public async Task<SingleResponse<MdCardapioDto>> SalvarMeldaniaVersao() 
        {
            try
            {
                var response = await ApiHelper.ApiMd.ObterCardapioNovo();
                if (response?.Model != null)
                {
                    var cardapio = response.Model;

                    var srvConfigPdv = SrvCreator.CriarConfiguracaoService();
                    srvConfigPdv.Salvar(ParametrosEnum.MeldaniaVersao, cardapio.MeldaniaVersao?.ToString());

                    return new SingleResponse<MdCardapioDto>(cardapio);
                }

                if (!response.Success && response?.Message != null)
                {
                    Logger?.WriteError($"ApiHelper.ApiMd.ObterCardapioNovo: {response?.Message}");
                }
                return response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<MdCardapioDto>(ex);
            }
        }

        /// <summary>
        /// True only when the menu loaded successfully and is not marked deleted; as a side effect
        /// the load rewrites the stored menu parameters.
        /// </summary>
        public async Task<SingleResponse<bool>> VerificarConfiguracaoAsync()
        {
            var config = await CarregarConfiguracaoInternalAsync();
            return new SingleResponse<bool>(config?.Model != null && config.Success && config.Model.DataDelete == null);
        }

        /// <summary>
        /// Decides whether the integration may run and records the answer in the shared ready flag.
        /// Success is true on every path, even when errors were collected; errors go into Message
        /// and the actual answer is Model. Example: an unlicensed store with 31 linked orders this
        /// month gets Success true and Model false, and MeldaNiaGratisAtingiuLimite is set.
        /// </summary>
        public async Task<SingleResponse<bool>> InicializarServicoAsync()
        {
            var result = new SingleResponse<bool>
            {
                Success = false
            };
            var sbErros = new System.Text.StringBuilder("");

            // The licence check is repeated inside MeldaNiaGratisLiberado, and with AtivarMeldaNia
            // set this condition short-circuits, so the order count is never queried.
            if (!Settings.VersaoConsumer.AtivarMeldaNia && !await MeldaNiaGratisLiberado())
            {
                MeldaNiaGratisAtingiuLimite = true;
                // The limit message goes in ErrorMessage while Success is true, so callers must
                // read Model and MeldaNiaGratisAtingiuLimite, not Success, to detect the block.
                result.ErrorMessage = $"O limite grátis de integração com o MeldaNia foi atingido e o restaurante será fechado!{Environment.NewLine}Altere a modalidade de pedidos online e refaça a publicação do cardápio para reabrir o restaurante.";
                result.Success = true;
                result.Model = false;
                ready = result.Model;
                return result;
            }

            bool meldaNiaPublicado = false;
            try
            {
                var response = await CarregarConfiguracaoInternalAsync();
                // A loaded menu counts as published only while its DataDelete is null; a deleted
                // menu yields Model false with no error message.
                if (response.Model != null && response.Success)
                {
                    if (response.Model.DataDelete == null)
                    {
                        meldaNiaPublicado = true;
                    }
                }
                else if (!string.IsNullOrEmpty(response.ErrorMessage))
                {
                    sbErros.AppendLine(response.ErrorMessage);
                }

                // The exception from the load, if any, is passed through even though Success is
                // set to true below.
                result.Exception = response.Exception;
            }
            catch (Exception ex)
            {
                sbErros.AppendLine(ex.Message);
            }

            result.Success = true;
            result.Model = meldaNiaPublicado;

            // Trimming keeps a message made only of whitespace or line breaks from being reported.
            if (sbErros.ToString().Trim().Length > 0)
            {
                result.Message = sbErros.ToString();
            }

            ready = result.Model;
            return result;
        }

        /// <summary>
        /// Counts this month's orders that are linked to a Consumer order and not deleted. The
        /// month comes from the server clock, falling back to the local clock when the server
        /// returns null. Example: in a 30-day month the range runs from day 1 at 00:00:00 to day 30
        /// at 23:59:59.999, both ends inclusive. Rows stored by the fetch methods have
        /// CODIGOPEDIDOCONSUMER null, so they count only once linked.
        /// </summary>
        private async Task<int> ContarPedidosMeldaNiaAsync()
        {
            DateTime? utcDate = await ApiHelper.ApiManager.GetCurrentDateTimeFromServerAsync();
            if (utcDate == null)
            {
                utcDate = DateTime.Now;
            }

            DateTime dataIni = new DateTime(utcDate.Value.Year, utcDate.Value.Month, 1, 0, 0, 0);
            DateTime dataFim = new DateTime(utcDate.Value.Year, utcDate.Value.Month, DateTime.DaysInMonth(utcDate.Value.Year, utcDate.Value.Month), 23, 59, 59, 999);

            int qtdePedidos = 0;

            using (var db = new ConsumerContext(Settings.Conexao))
            {
                qtdePedidos = db.MELDANIAPEDIDO.Count(c => c.CODIGOPEDIDOCONSUMER != null && c.DATADELETE == null && c.DATAINSERT >= dataIni && c.DATAINSERT <= dataFim);
            }

            return qtdePedidos;
        }

        /// <summary>
        /// A licence with AtivarMeldaNia set always passes; otherwise the free limit decides.
        /// </summary>
        private async Task<bool> MeldaNiaGratisLiberado()
        {
            if (Settings.VersaoConsumer.AtivarMeldaNia)
                return true;

            int qtdePedidos = await ContarPedidosMeldaNiaAsync();
            return qtdePedidos <= MD_PEDIDOS_LIBERADOS;
        }

        /// <summary>
        /// Same limit test as MeldaNiaGratisLiberado but without the licence shortcut, so it
        /// reports the free quota even for licensed stores.
        /// </summary>
        public async Task<bool> VerificarPedidosLiberadosGratuitoAsync()
        {
            int qtdePedidos = await ContarPedidosMeldaNiaAsync();
            return qtdePedidos <= MD_PEDIDOS_LIBERADOS;            
        }

        /// <summary>
        /// Writes true only when internet payment is enabled, the online method is PaymentHub and
        /// its version is 1; every other combination writes false. Failures are logged and
        /// swallowed so the caller's parameter save is not interrupted.
        /// </summary>
        private void VerificarComunicadoPagSeguro(MdCardapioDto cardapio, ConfiguracaoService srvConfig)
        {
            try
            {
                if (cardapio.HabilitarPagamentoInternet)
                {
                    if (cardapio.MeioPagamentoOnline == MeioPagamentoOnline.PaymentHub)
                    {
                        if (cardapio.PaymentHubVersion == 1)
                        {
                            srvConfig.Salvar(ParametrosEnum.MdExibirComunicadoPagSeguro, "true");
                            return;
                        }
                    }
                }

                srvConfig.Salvar(ParametrosEnum.MdExibirComunicadoPagSeguro, "false");
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
            }
        }

        /// <summary>
        /// Fetches new orders through the polling client when the new API is active. It refreshes
        /// an access token, polls, stores each order not yet known by its MeldaNia code, and saves
        /// once. Only then does it acknowledge the polling package, so a failure while fetching or
        /// saving leaves the package unacknowledged. Any exception yields Success false with the
        /// detailed message, and the finally block logs one status line on every path. When
        /// UseNewApiCurrent is false nothing is fetched and retorno is returned as constructed.
        /// </summary>
        public async Task<ListResponse<CALVONO.Consumer.Data.Entities.MELDANIAPEDIDO>> MeldaNiaPollingAsync()
        {
            var retorno = new ListResponse<CALVONO.Consumer.Data.Entities.MELDANIAPEDIDO>();
            var pedidosAdicionados = new List<CALVONO.Consumer.Data.Entities.MELDANIAPEDIDO>();
            try
            {
                ValidateAuthServiceInternal();

                // The configuration read here decides which API path runs.
                var md = ConfiguracaoFlyweight.GetMeldaNiaConfig(false);

                if (md.UseNewApiCurrent)
                {
                    #region MELDANIA API NOVA 

                    var accessTokenResult = await srvAuth.GetRefreshedAccessTokenAsync();
                    // Throws when the token refresh failed, so the catch below reports it.
                    accessTokenResult.ThrowWhenFalse();
                    string accesstoken = accessTokenResult.Model;
                    if (string.IsNullOrEmpty(accesstoken))
                    {
                        throw new UnauthorizedAccessException();
                    }

                    var reqPollingMerchant = new SendPollingMerchantRequest(accesstoken);
                    var response = await _meldaNiaClient.Polling.PollingAsync(reqPollingMerchant);
                    // ValidateResponse runs before the error check. HasError then turns a failed
                    // poll into an exception, so nothing is saved or acknowledged.
                    srvAuth.ValidateResponse(response);
                    if (response.HasError())
                    {
                        // Caso resposta negativa no pollling, dispara excessão
                        throw new ApplicationException(response.ErrorMessage);
                    }

                    if (response.Orders != null && response.Orders.Any())
                    {
                        using (var db = new ConsumerContext(Settings.Conexao))
                        {
                            foreach (var order in response.Orders)
                            {
                                // Each polled order is fetched in full by its Id, which must parse
                                // as a Guid; a malformed Id throws and aborts the whole batch
                                // before SaveChanges.
                                var pedidoDtoResult = await ApiHelper.ApiMd.ObterPedidoEspecifico(Guid.Parse(order.Id));
                                var pedidoDto = pedidoDtoResult;

                                // Sorting by the parent code, or by the item's own code when it
                                // has none, places child items next to their parent before the
                                // order is serialized.
                                pedidoDto.MdItensDto = pedidoDto.MdItensDto.OrderBy(o => o.CodigoPai ?? o.Codigo).ToList();

                                // Orders already stored under the same MeldaNia code are skipped,
                                // so re-polling an unacknowledged package does not duplicate rows.
                                var itemPedido = db.MELDANIAPEDIDO.FirstOrDefault(p => p.CODIGOPEDIDOMELDANIA == pedidoDto.Codigo);
                                if (itemPedido == null)
                                {
                                    // The full order is kept as indented JSON, which
                                    // ObterItensPedidoMeldaNia later reads back; DATAINSERT takes
                                    // the order's own insert time.
                                    itemPedido = new CALVONO.Consumer.Data.Entities.MELDANIAPEDIDO
                                    {
                                        DATAINSERT = pedidoDto.DataInsert,
                                        GUIDPEDIDOMELDANIA = pedidoDto.CodigoGuid.ToString(),
                                        CODIGOPEDIDOMELDANIA = pedidoDto.Codigo,
                                        STATUS = pedidoDto.CodigoStatus.ToString(),
                                        OBSERVACOES = pedidoDto.Observacao,
                                        JSON = JsonConvert.SerializeObject(pedidoDto, Formatting.Indented).ReplaceUnicodeQuotationsInJson()
                                    };
                                    db.MELDANIAPEDIDO.Add(itemPedido);
                                    pedidosAdicionados.Add(itemPedido);
                                }
                            }

                            // One SaveChanges for the whole batch; if it throws, no ACK is sent
                            // and the orders can be polled again.
                            db.SaveChanges();
                        }

                        // Ao salvar os pedidos no Firebird, envia o ACK
                        if (!string.IsNullOrEmpty(response.PollingPackageId))
                        {
                            // Prepara parametros do ACK
                            var reqPollingAck = new SendPollingAckMerchantRequest(accesstoken)
                            {
                                PollingPackageId = response.PollingPackageId
                            };

                            // A failed ACK throws after the orders are already saved, so the
                            // result reports an error even though the rows exist; the code check
                            // above keeps a re-delivery from duplicating them.
                            var responseAck = await _meldaNiaClient.Polling.PollingAckAsync(reqPollingAck);
                            srvAuth.ValidateResponse(responseAck);
                            if (responseAck.HasError())
                            {
                                // Caso resposta negativa no pollling ack, dispara excessão
                                throw new ApplicationException(responseAck.ErrorMessage);
                            }
                        }
                    }

                    // The message counts only newly inserted orders, not every order polled.
                    retorno.Success = true;
                    retorno.Model = pedidosAdicionados;
                    retorno.Message = string.Format(PedidoOnlineRes.XPedidosAdicionados, pedidosAdicionados.Count);
                    #endregion
                }
            }
            catch (Exception ex)
            {
                retorno.Success = false;
                retorno.ErrorMessage = ex.RetornaExcecaoDetalhadaComInner();
            }
            finally
            {
                var statusPolling = retorno.Success ? "OK" : "ERRO";
                var mensagemPolling = retorno.Success ? retorno.Message : retorno.ErrorMessage;
                // Nothing is written when no delegate is set. Line breaks are replaced by spaces
                // so each poll takes one line, and 40000 is passed as the file's limit.
                Settings.SalvarAppendLogComLimite?.Invoke("FilaPedidosMeldaNia.txt", statusPolling, mensagemPolling?.RemoverQuebraLinha(" "), 40000);
            }

            return retorno;
        }

        /// <summary>
        /// Looks up an address by zip code with a fresh access token. Any status other than OK maps
        /// to the same not-found message, and an exception returns its message; nothing is thrown
        /// to the caller.
        /// </summary>
        public async Task<SingleResponse<GetAddressByZipCodeResponse>> GetZipCodeAsync(string zipCode)
        {
            var response = new SingleResponse<GetAddressByZipCodeResponse>();
            try
            {
                ValidateAuthServiceInternal();

                var accessTokenResult = await srvAuth.GetRefreshedAccessTokenAsync();
                accessTokenResult.ThrowWhenFalse();

                string accesstoken = accessTokenResult.Model;
                if (string.IsNullOrEmpty(accesstoken))
                {
                    throw new UnauthorizedAccessException();
                }

                var getZipCodeRequest = new GetAddressByZipCodeRequest(zipCode, accesstoken);
                var res = await _meldaNiaClient.Logistics.GetZipCodeAsync(getZipCodeRequest);
                if (res.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    response.Success = true;
                    response.Model = res;
                }
                else
                {
                    response.Success = false;
                    response.ErrorMessage = "CEP não encontrado.";
                }

                return response;
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.ErrorMessage = ex.Message;
                return response;
            }
        }

        /// <summary>
        /// Pulls orders waiting for acceptance or rejection through ApiHelper.ApiMd instead of the
        /// polling client. Orders not yet known by their MeldaNia code are stored with the current
        /// local time and no linked Consumer order. A failed query is converted and returned
        /// without touching the database.
        /// </summary>
        public async Task<ListResponse<CALVONO.Consumer.Data.Entities.MELDANIAPEDIDO>> ChecarEProcessarFilaPedidosAsync()
        {
            var pedidosAdicionados = new List<CALVONO.Consumer.Data.Entities.MELDANIAPEDIDO>();
            try
            {
                var responsePendentes = await ApiHelper.ApiMd.ObterPedidosPorStatusMd(MeldaNia.Common.MdPedidoStatusEnum.AguardandoAceiteRecusa);
                if (!responsePendentes.Success)
                {
                    return responsePendentes.ToListResponse<CALVONO.Consumer.Data.Entities.MELDANIAPEDIDO>();
                }

                using (var db = new ConsumerContext(Settings.Conexao))
                {
                    foreach (var pedidoOnline in responsePendentes.Model)
                    {
                        var itemPedido = db.MELDANIAPEDIDO
                                            .FirstOrDefault(p => p.CODIGOPEDIDOMELDANIA == pedidoOnline.Codigo);

                        if (itemPedido == null)
                        {
                            itemPedido = new CALVONO.Consumer.Data.Entities.MELDANIAPEDIDO
                            {
                                CODIGOPEDIDOCONSUMER = null,
                                DATAINSERT = DateTime.Now,
                                GUIDPEDIDOMELDANIA = pedidoOnline.CodigoGuid.ToString(),
                                CODIGOPEDIDOMELDANIA = pedidoOnline.Codigo,
                                STATUS = pedidoOnline.CodigoStatus.ToString(),
                                OBSERVACOES = pedidoOnline.Observacao,
                                JSON = JsonConvert.SerializeObject(pedidoOnline, Formatting.Indented).ReplaceUnicodeQuotationsInJson()
                            };
                            db.MELDANIAPEDIDO.Add(itemPedido);
                            pedidosAdicionados.Add(itemPedido);
                        }
                    }

                    db.SaveChanges();
                }

                return new ListResponse<CALVONO.Consumer.Data.Entities.MELDANIAPEDIDO>(true, string.Format(PedidoOnlineRes.XPedidosAdicionados, pedidosAdicionados.Count))
                {
                    Model = pedidosAdicionados
                };
            }
            catch (TaskCanceledException ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<CALVONO.Consumer.Data.Entities.MELDANIAPEDIDO>(false, "Operação de processamento da fila de pedidos cancelada.");
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<CALVONO.Consumer.Data.Entities.MELDANIAPEDIDO>(ex);
            }
        }

        /// <summary>
        /// Builds a display table from stored order JSON. Each top-level item gets one row: the
        /// name holds the bold quantity and product, an optional gray note, and the child and
        /// grandchild lines. The quantity column is left null and the price column holds the summed
        /// line total of the item and its descendants. Summary rows follow for subtotal, delivery,
        /// optional coupon and cashback as negative values, and total; rows tagged T are the
        /// subtotal and total lines. On any exception the partly filled table is returned.
        /// </summary>
        public DataTable ObterItensPedidoMeldaNia(string jsonMd)
        {
            var tableItensVenda = new DataTable();
            try
            {
                var pedidoFromJson = JsonConvert.DeserializeObject<MdPedidoDto>(jsonMd);
                tableItensVenda.Columns.Add("name", typeof(string));
                tableItensVenda.Columns.Add("quantity", typeof(decimal));
                tableItensVenda.Columns.Add("price", typeof(decimal));
                tableItensVenda.Columns.Add("tipo", typeof(string));

                foreach (var item in pedidoFromJson.MdItensDto)
                {
                    var nomeMontado = "";
                    // Each line is quantity times unit price passed through Truncar(2) before
                    // summing, for the item and for each child and grandchild below it.
                    decimal total = (item.Quantidade * item.ValorUnitario).Truncar(2);
                    // G29 drops trailing zeros, and a zero quantity prints as empty text.
                    var quantidade = item.Quantidade == 0 ? "" : item.Quantidade.ToString("G29");
                    nomeMontado = $"<b>{quantidade} {item.NomeProduto}</b>";
                    if (item.Observacoes != null)
                    {
                        nomeMontado += $"{Environment.NewLine}<color='Gray'>Obs.: {item.Observacoes}</color>";
                    }

                    if (item.MdItensFilhosDto != null)
                    {
                        foreach (var itemFilho in item.MdItensFilhosDto.ToList())
                        {
                            total += (itemFilho.Quantidade * itemFilho.ValorUnitario).Truncar(2);
                            quantidade = itemFilho.Quantidade == 0 ? "" : itemFilho.Quantidade.ToString("G29");
                            // For product type 5 the fraction text is compared with comma
                            // decimals, as produced by the current culture's ToString; a quantity
                            // printed with another separator is shown unchanged. Example: 0.5
                            // printed as 0,5 becomes 1/2.
                            if (item.CodigoTipoProduto == 5)
                            {
                                //Pizza
                                if (quantidade == "0,5") quantidade = "1/2";
                                if (quantidade == "0,3333") quantidade = "1/3";
                                if (quantidade == "0,25") quantidade = "1/4";
                            }
                            nomeMontado += $"{Environment.NewLine}{quantidade} {itemFilho.NomeProduto}";

                            if (itemFilho.MdItensFilhosDto != null)
                            {
                                foreach (var itemFilho2 in itemFilho.MdItensFilhosDto.ToList())
                                {
                                    total += (itemFilho2.Quantidade * itemFilho2.ValorUnitario).Truncar(2);
                                    // Grandchildren add to the total but print only their names,
                                    // indented, without quantities; deeper levels are not read.
                                    nomeMontado += $"{Environment.NewLine}     +{itemFilho2.NomeProduto} ";
                                }
                            }
                        }
                    }

                    tableItensVenda.Rows.Add(nomeMontado, null, total, "P");
                }

                // The order total is computed from the header values, not from the item rows.
                // Example: ValorItens 50, ValorEntrega 5, ValorCupom 10 and no cashback give 50 +
                // 5 - 10 - 0 = 45.
                var totalPedido = (pedidoFromJson.ValorItens + pedidoFromJson.ValorEntrega) - (pedidoFromJson.ValorCupom ?? 0) - (pedidoFromJson.ValorCashback ?? 0);

                tableItensVenda.Rows.Add($"\t\t{PedidoOnlineRes.ItensSubTotal}", null, pedidoFromJson.ValorItens, "T");
                tableItensVenda.Rows.Add($"\t\t{PedidoOnlineRes.ItensTaxaEntrega}", null, pedidoFromJson.ValorEntrega, "P");
                if (pedidoFromJson.ValorCupom != null)
                {
                    tableItensVenda.Rows.Add($"\t\t{PedidoOnlineRes.ItensCupomDesconto}", null, -pedidoFromJson.ValorCupom, "P");
                }

                if (pedidoFromJson.ValorCashback != null)
                {
                    tableItensVenda.Rows.Add("\t\tDESCONTO DE CASHBACK", null, -pedidoFromJson.ValorCashback, "P");
                }

                tableItensVenda.Rows.Add($"\t\t{PedidoOnlineRes.ItensTotal}", null, totalPedido, "T");

            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
            }
            return tableItensVenda;
        }

        /// <summary>
        /// Builds a flatter table from an order object. Each item row keeps its name, with a zero
        /// quantity or zero unit price stored as null, and notes and sub-items follow as separate
        /// rows tagged S plus their depth. Prices here are unit values, not line totals, and no
        /// summary rows are added.
        /// </summary>
        public DataTable ObterItensPedidoMeldaNia(MeldaNia.Dto.MdPedidoDto pedidoFromJson)
        {
            var tableItensVenda = new DataTable();
            try
            {
                tableItensVenda.Columns.Add("name", typeof(string));
                tableItensVenda.Columns.Add("quantity", typeof(decimal));
                tableItensVenda.Columns.Add("price", typeof(decimal));
                tableItensVenda.Columns.Add("tipo", typeof(string));

                foreach (var item in pedidoFromJson.MdItensDto)
                {
                    decimal? valor = null, quantidade = null;
                    if (item.ValorUnitario != 0)
                        valor = item.ValorUnitario;
                    if (item.Quantidade != 0)
                        quantidade = item.Quantidade;
                    tableItensVenda.Rows.Add(item.NomeProduto, quantidade, valor, "P");

                    if (item.Observacoes != null)
                    {
                        tableItensVenda.Rows.Add("\t* " + item.Observacoes, null, null, "S1");
                    }

                    if (item.MdItensFilhosDto != null)
                    {
                        IterarSubItensMeldania(tableItensVenda, item.MdItensFilhosDto.ToList(), 1);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
            }
            return tableItensVenda;
        }

        /// <summary>
        /// Writes each sub-item indented by one tab per level with tag S and the level, then its
        /// note one level deeper and doubly indented, then recurses into its children. Example: at
        /// level 2 an item gets two tabs and tag S2, and its note four tabs and tag S3. An
        /// exception stops only the rest of that list; the caller's loop continues.
        /// </summary>
        private void IterarSubItensMeldania(DataTable dtItens, List<MdPedidoItemDto> subList, int nivel)
        {
            try
            {
                string tab = "\t";
                string tabs = "";
                for (int i = 1; i <= nivel; i++)
                {
                    tabs += tab;
                }

                foreach (var item in subList)
                {
                    // Unlike the top level, quantity and unit price are written even when zero.
                    dtItens.Rows.Add(tabs + item.NomeProduto, item.Quantidade, item.ValorUnitario, "S" + nivel);

                    if (item.Observacoes != null)
                    {
                        dtItens.Rows.Add(tabs + tabs + "* " + item.Observacoes, null, null, "S" + (nivel + 1).ToString());
                    }

                    if (item.MdItensFilhosDto != null)
                    {
                        IterarSubItensMeldania(dtItens, item.MdItensFilhosDto.ToList(), nivel + 1);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
            }
        }

        /// <summary>
        /// Rejects remotely with the given reason; any exception is logged and reported as false.
        /// </summary>
        private async Task<bool> RejeitarPedidoMeldaNia(string guidPedidoMeldaNia, string justificativa)
        {
            try
            {
                return await ApiHelper.ApiMd.AtualizarStatusPedidoMd(guidPedidoMeldaNia, MeldaNia.Common.MdPedidoStatusEnum.RejeitadoCancelado, justificativa);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Marks the order accepted and sends the local order code along; failures return false
        /// instead of throwing.
        /// </summary>
        public async Task<bool> AtenderPedidoMeldaNia(string guidPedidoMeldaNia, int codigoPedidoFirebird)
        {
            try
            {
                return await ApiHelper.ApiMd.AtualizarStatusPedidoMd(guidPedidoMeldaNia, MeldaNia.Common.MdPedidoStatusEnum.Aceito, null, codigoPedidoFirebird);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Unlike the reject and accept wrappers, this one logs and then rethrows, so callers must
        /// handle failures.
        /// </summary>
        public async Task<bool> AlterarStatusPedidoMeldaNia(string guidPedidoMeldaNia, MeldaNia.Common.MdPedidoStatusEnum status)
        {
            try
            {
                return await ApiHelper.ApiMd.AtualizarStatusPedidoMd(guidPedidoMeldaNia, status);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// A successful reply carrying status 0 is turned into a failure with the can't-validate
        /// message; exceptions become failures carrying the detailed message.
        /// </summary>
        public async Task<SingleResponse<int>> ObterPedidoStatusMeldaNia(Guid guidPedidoMeldaNia)
        {
            var retorno = new SingleResponse<int>();
            try
            {
                retorno = await ApiHelper.ApiMd.ObterPedidoStatus(guidPedidoMeldaNia);
                if (retorno.Success && retorno.Model == 0)
                {
                    retorno.Success = false;
                    retorno.ErrorMessage = PedidoOnlineRes.ImpossivelValidarStatusPedido;
                }
            }
            catch (Exception ex)
            {
                retorno.Success = false;
                retorno.ErrorMessage = ex.RetornaExcecaoDetalhadaComInner();
                Logger?.WriteException(ex);
            }

            return retorno;
        }

        /// <summary>
        /// Casts the code to the status enum and returns its description; any exception from the
        /// lookup yields null.
        /// </summary>
        public static string RetornaDescricaoStatusMeldaNia(int codigoStatus)
        {
            try
            {
                return ((MeldaNia.Common.MdPedidoStatusEnum)codigoStatus).GetDescription();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Records each payment of an order against the local payment form with the same code. A
        /// payment goes into formasNaoEncontradas when that form is missing or deleted, or when the
        /// form has active terms but none whose card operator matches the payment's bandeira. With
        /// an open register it becomes a payment with change, observation, prepaid flag and, for
        /// method 21, its code as authorization number. With a closed register it becomes an
        /// expected payment only when habilitaPagamentosPrevistos is set; otherwise it is dropped
        /// without being reported.
        /// </summary>
        public void AdicionarPagamentoFromMeldaNia(int codigoPedido, int? codigoCaixa, MdPedidoDto pedidoFromJsonMd, List<MdPagamentoDto> formasNaoEncontradas, bool habilitaPagamentosPrevistos, ConsumerContext db)
        {
            if (pedidoFromJsonMd.MdPagamentosDto == null)
                return;

            foreach (var itemPagamentoMeldaNia in pedidoFromJsonMd.MdPagamentosDto)
            {
                //Busca o pagamento possivelmente digitado pelo cliente na hora de realizar o pedido
                var formaPagamento = db.FORMASPAGAMENTO
                                        .FirstOrDefault(f => f.CODIGO == itemPagamentoMeldaNia.CodigoMetodoPagto
                                        && f.DATADELETE == null);

                if (formaPagamento == null)
                {
                    formasNaoEncontradas.Add(itemPagamentoMeldaNia);
                    continue;
                }

                // A form without active terms is accepted with no card operator, while a form with
                // terms needs a match.
                var formaPagamentoPrazo = formaPagamento.FORMAPAGAMENTOPRAZO.FirstOrDefault(p => p.DATADELETE == null && p.OPERADORACARTAO.CODIGO == itemPagamentoMeldaNia.CodigoBandeira);
                if (formaPagamento.FORMAPAGAMENTOPRAZO.Any(p => p.DATADELETE == null) && formaPagamentoPrazo == null)
                {
                    formasNaoEncontradas.Add(itemPagamentoMeldaNia);
                    continue;
                }

                // The online payment codes are fetched again for every payment; a failure throws
                // out of the loop, and payments added before it stay added.
                var codigosOnline = SrvFactory.CriarFormaPagamentoService().RetornaCodigosPagamentosOnline();
                codigosOnline.ThrowWhenFalse();
                var pagOnlineCodes = codigosOnline.Model;

                // Caixa aberto
                if (clsParametros.CodigoCaixaAberto != null)
                {
                    // The open-register test reads clsParametros.CodigoCaixaAberto, while the
                    // codigoCaixa argument is only copied onto the payment.
                    var pagamento = new PagamentoInfoModel();
                    pagamento.CodigoPedido = codigoPedido;
                    pagamento.CodigoCaixa = codigoCaixa;
                    pagamento.CodigoFormaPagamento = formaPagamento.CODIGO;
                    pagamento.Valor = itemPagamentoMeldaNia.Valor;
                    // Change is computed here only for method code 1 and only when TrocoPara
                    // exceeds the value. Example: Valor 42 and TrocoPara 50 give ValorTroco 8.
                    if (itemPagamentoMeldaNia.TrocoPara > itemPagamentoMeldaNia.Valor && itemPagamentoMeldaNia.CodigoMetodoPagto == 1)
                        pagamento.ValorTroco = itemPagamentoMeldaNia.TrocoPara - itemPagamentoMeldaNia.Valor;
                    pagamento.OperadoraCartao = formaPagamentoPrazo?.CODIGOOPERADORACARTAO;
                    var obs = PedidoOnlineRes.PagLancAut;
                    // The observation is chosen in this order: codes 1 and 18 get the plain text,
                    // online codes get the paid-online prefix, a positive bandeira gets the
                    // bring-card-machine prefix, and anything else gets the plain text.
                    if (itemPagamentoMeldaNia.CodigoMetodoPagto == 1 || itemPagamentoMeldaNia.CodigoMetodoPagto == 18) //Dinheiro e cartão ticket
                    {
                        pagamento.Observacao = obs;
                    }
                    else if (pagOnlineCodes.Contains(itemPagamentoMeldaNia.CodigoMetodoPagto))
                    {
                        pagamento.Observacao = PedidoOnlineRes.PagPagoOnline + " - " + obs;
                    }
                    else if (itemPagamentoMeldaNia.CodigoBandeira > 0)
                    {
                        pagamento.Observacao = PedidoOnlineRes.PagLevarMaquina + " - " + obs;
                    }
                    else
                    {
                        pagamento.Observacao = obs;
                    }

                    // Codes 15 and 16 mark the payment as prepaid.
                    pagamento.PrePago = (itemPagamentoMeldaNia.CodigoMetodoPagto == 15 || itemPagamentoMeldaNia.CodigoMetodoPagto == 16);

                    if (itemPagamentoMeldaNia.CodigoMetodoPagto == 21)
                    {
                        pagamento.NumeroAutorizacao = itemPagamentoMeldaNia.Codigo.ToString();
                    }

                    var srvPagamento = SrvCreator.CriarPagamentoService();
                    srvPagamento.AdicionarPagamento(pagamento);
                }
                else //Caixa fechado
                {
                    if (habilitaPagamentosPrevistos)
                    {
                        var pagamento = new PagamentoPrevistoInfoModel();
                        pagamento.CodigoPedido = codigoPedido;
                        pagamento.CodigoFormaPagamento = formaPagamento.CODIGO;
                        pagamento.Valor = itemPagamentoMeldaNia.Valor;
                        // On this path change is computed for any method, not just code 1.
                        if (itemPagamentoMeldaNia.TrocoPara > itemPagamentoMeldaNia.Valor)
                            pagamento.ValorTroco = itemPagamentoMeldaNia.TrocoPara - itemPagamentoMeldaNia.Valor;
                        pagamento.OperadoraCartao = formaPagamentoPrazo?.CODIGOOPERADORACARTAO;
                        var obs = PedidoOnlineRes.PagLancAut;
                        if (itemPagamentoMeldaNia.CodigoMetodoPagto == 1 || itemPagamentoMeldaNia.CodigoMetodoPagto == 18) //Dinheiro e cartão ticket
                        {
                            pagamento.Observacao = obs;
                        }
                        else if (pagOnlineCodes.Contains(itemPagamentoMeldaNia.CodigoMetodoPagto))
                        {
                            pagamento.Observacao = PedidoOnlineRes.PagPagoOnline + " - " + obs;
                        }
                        else if (itemPagamentoMeldaNia.CodigoBandeira > 0)
                        {
                            pagamento.Observacao = PedidoOnlineRes.PagLevarMaquina + " - " + obs;
                        }
                        else
                        {
                            pagamento.Observacao = obs;
                        }

                        pagamento.PrePago = (itemPagamentoMeldaNia.CodigoMetodoPagto == 15 || itemPagamentoMeldaNia.CodigoMetodoPagto == 16);

                        var srvPagamento = SrvCreator.CriarPagamentoService();
                        srvPagamento.AdicionarPagamentoPrevisto(pagamento);
                    }
                }
            }
        }

        /// <summary>
        /// Rejects remotely first and touches the local row only if that succeeds. The stored row
        /// is soft-deleted only while it has no linked Consumer order; once linked, the result
        /// reports that the order was already attended. If the remote call succeeds but no local
        /// row exists, the method returns null.
        /// </summary>
        public async Task<ExecutionResponse> RecusarPedidoMeldaNia(PedidoOnlineViewModel pedidoSelecionado, string justificativa)
        {
            ExecutionResponse result = null;
            // The guid and code used below both come from the stored JSON, not from other fields
            // of the view model.
            var pedidoFromJson = JsonConvert.DeserializeObject<MdPedidoDto>(pedidoSelecionado.Json);
            var resultRejeitar = await RejeitarPedidoMeldaNia(pedidoFromJson.CodigoGuid.ToString(), justificativa);
            if (resultRejeitar)
            {
                using (var db = new ConsumerContext(Settings.Conexao))
                {
                    //Verifica se ainda é novo o pedido
                    long codigoPedido = pedidoFromJson.Codigo;
                    var registrosPedidosMeldaNia = db.MELDANIAPEDIDO.FirstOrDefault(p => p.CODIGOPEDIDOMELDANIA == codigoPedido);
                    if (registrosPedidosMeldaNia != null)
                    {
                        if (registrosPedidosMeldaNia.CODIGOPEDIDOCONSUMER == null)
                        {
                            registrosPedidosMeldaNia.DATADELETE = DateTime.Now;
                            db.SaveChanges();
                            result = new ExecutionResponse(true, PedidoOnlineRes.PedidoRecusado);
                        }
                        else
                        {
                            result = new ExecutionResponse(false, string.Format(PedidoOnlineRes.PedidoJaAtendidoImpossivelRecusar, registrosPedidosMeldaNia.CODIGOPEDIDOCONSUMER));
                        }
                    }
                }
            }
            else
            {
                result = new ExecutionResponse(false, PedidoOnlineRes.ImpossivelRealizarOperacaoRemotamente);
            }

            return result;
        }

        /// <summary>
        /// Runs the same existence-then-fetch check as the configuration load but saves nothing. It
        /// returns true only when a menu exists and is not marked deleted; an unsuccessful API
        /// reply yields false, and only an exception produces an error response.
        /// </summary>
        public async Task<SingleResponse<bool>> RetornaMeldaNiaPublicadoAtivoAsync()
        {
            bool meldaNiaPublicado = false;
            try
            {
                var response = await ApiHelper.ApiMd.CardapioExiste();
                if (response?.Model == true)
                {
                    var response2 = await ApiHelper.ApiMd.ObterCardapioNovo();
                    if (response2?.Model != null)
                    {
                        if (response2.Model.DataDelete == null)
                        {
                            meldaNiaPublicado = true;
                        }
                    }
                }

                return new SingleResponse<bool>(meldaNiaPublicado);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<bool>(ex);
            }
        }

        /// <summary>
        /// Writes the same keys as the configuration load for a menu supplied by the caller. It has
        /// no try block, so a null DataUltimaPublicacao or a save failure propagates; only the
        /// payment notice step swallows its own errors.
        /// </summary>
        public void PersistirParametrosMeldaNiaBD(MdCardapioDto cardapio)
        {
            var srvConfigPdv = SrvCreator.CriarConfiguracaoService();
            srvConfigPdv.Salvar(ParametrosEnum.EnderecoMeldania, cardapio.Url);
            srvConfigPdv.Salvar(ParametrosEnum.MdUltimaPublicacao, cardapio.DataUltimaPublicacao.Value.ToString());
            srvConfigPdv.Salvar(ParametrosEnum.OneSignalAppId, Helper.ToStringOrEmptyString(cardapio.OneSignalAppId));
            srvConfigPdv.Salvar(ParametrosEnum.OneSignalRestApiKey, Helper.ToStringOrEmptyString(cardapio.OneSignalRestApiKey));
            srvConfigPdv.Salvar(ParametrosEnum.MdCodigoCardapio, cardapio.Codigo.ToString());
            srvConfigPdv.Salvar(ParametrosEnum.MdHabilitarChat, cardapio.HabilitarChat.ToString());
            srvConfigPdv.Salvar(ParametrosEnum.MeldaniaVersao, cardapio.MeldaniaVersao?.ToString());

            VerificarComunicadoPagSeguro(cardapio, srvConfigPdv);
        }

        /// <summary>
        /// Returns the codes of active, online, non-deleted payment forms, read from the database
        /// on a new context.
        /// </summary>
        private List<int> RetornaCodigosPagamentosOnline()
        {
            var pagOnlineCodes = new List<int>();
            using (var db = new ConsumerContext(Settings.Conexao))
            {
                pagOnlineCodes = db.FORMASPAGAMENTO.Where(x => x.ATIVO == 1 && x.ONLINE == 1 && x.DATADELETE == null)
                                                    .Select(x => x.CODIGO)
                                                    .ToList();
            }
            return pagOnlineCodes;
        }
    }
}
