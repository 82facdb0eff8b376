/*
 * Records payments against an order from the mobile comanda screens: manually entered payments
 * with form validation, card payments returned from a LIO smart terminal, Pix charges generated
 * and polled online, and reversal of recorded payments. Every method gets its services from a
 * factory through App.AppFacade.CriarServiceFactory. Most failures show a Warning, Danger or
 * Success message from the base controller and then redirect to Home's Pagamento or Index page.
 * The online Pix flow goes AddPagamento GET and POST, then AddPagamentoPix to build the QR charge,
 * then VerificarPagamentoPix or CancelarPix, which call AdicionarPagamentoPix once the provider
 * reports the charge as confirmed. The controller declares no fields, so data passes between steps
 * in route values, posted models and the PaymentMethodsLIO cookie.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Mobile.Comanda.Controllers;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services.Financas.FormaPagamentoModels;
using Consumer.ServiceAbstractions.Services.Financas.PagamentoModels;
using Consumer.ServiceAbstractions.Services.Financas.PixOnlineModels;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Geral.LogGeralModels;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ClienteModels;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Consumer.Mobile.Controllers;
using CALVONO.Consumer.Mobile.Helpers;
using CALVONO.Consumer.Mobile.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.Security;
using CALVONO.Gestor.Dto;
using Consumer.Services.Pagamento;
using CALVONO.Common;
using CALVONO.Consumer.Mobile.Areas.Comanda.Models;
using App = CALVONO.Consumer.Mobile.App_Code;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Controllers
{
    /// <summary>
    /// Responses are never stored in the output cache, so every request reads current order
    /// balances. Only users in the ComandaMobile role can reach these actions.
    /// </summary>
    [OutputCache(NoStore = true, Duration = 0, VaryByParam = "*")]
    [Authorize(Roles = "ComandaMobile")]
    public class PagamentoController : BaseController
    {

        /// <summary>
        /// Shows the payment entry form for one order and payment method. forcarPixManual keeps
        /// instant Pix as a manual entry instead of switching it to the online Pix flow.
        /// </summary>
        public ActionResult AddPagamento(short formaPagamento, int codigoPedido, bool forcarPixManual = false)
        {
            var fabrica = App.AppFacade.CriarServiceFactory();
            var vendaHubService = fabrica.CriarVendaHubService();
            var formaPagamentoService = fabrica.CriarFormaPagamentoService();
            var operadoraCartaoService = fabrica.CriarOperadoraCartaoService();
            var posService = fabrica.CriarPosService();
            var pixOnlineService = fabrica.CriarPixOnlineService();

            // The payment summary supplies the remaining, total and people-count values shown on
            // the form. The response is tested as a boolean, and it is false when the call failed.
            var resumoPedido = vendaHubService.ResumirPagamento(codigoPedido);
            var resumoModel = resumoPedido.Model;
            // A failed summary that still carries a model with nothing left to pay means the order
            // is already settled, so the user returns to the order's payment page. Any other
            // failure sends the user to Index with the service message.
            if (!resumoPedido)
            {
                if (resumoModel != null)
                {
                    if (resumoModel.ValorRestantePagar <= 0)
                    {
                        Warning(string.Format(global::Consumer.Resources.Mobile.Comanda.Controllers.HomeControllerRes.ValorRestante), true, 5000);
                        return RedirectToAction("Pagamento", "Home", new
                        {
                            codigopedido = codigoPedido,

                        });
                    }

                }

                Warning(resumoPedido.Message, false, 5000);
                return RedirectToAction("Index", "Home");
            }

            // Instant Pix becomes PixOnline only when the caller did not force manual entry and a
            // non-blank payment-hub token is configured. Without a token the form stays on the
            // manual instant-Pix method.
            if (formaPagamento == (short)FormasPagamento.PixPagtoInstantaneo && !forcarPixManual && pixOnlineService.GetUserPaymentHubToken().Trim() != "")
            {
                formaPagamento = (short)FormasPagamento.PixOnline;
            }

            // resumoModel is read only after the success check above, because a failed summary
            // always returns before this point.
            var model = new AddPagamentoViewModel
            {
                CodigoPedido = codigoPedido,
                CodigoFormaPagto = formaPagamento,
                ValorRestante = resumoModel.ValorRestantePagar,
                ValorTotal = resumoModel.ValorTotal,
                QtdPessoas = resumoModel.QuantidadePessoas,
            };

            // The selected method's description labels the form. A lookup failure redirects back
            // to the order's payment page instead of showing an unlabeled form.
            var formaPagamentoResponse = formaPagamentoService.Selecionar(formaPagamento);
            if (!formaPagamentoResponse)
            {
                Warning($"Ocorreu um erro ao seleciona a forma de pagamento", true, 5000);
                return RedirectToAction("Pagamento", "Home", new
                {
                    codigopedido = codigoPedido,

                });
            }

            model.DescricaoFormaPagto = formaPagamentoResponse.Model.Descricao;
            var operadorasResponse = operadoraCartaoService.ListarSelecao(model.CodigoFormaPagto);
            if (!operadorasResponse)
            {
                Warning($"Ocorreu um erro ao seleciona as operadoras", true, 5000);
                return RedirectToAction("Pagamento", "Home", new
                {
                    codigopedido = codigoPedido,

                });
            }

            // The operator select list is set only when the service returned entries. With none,
            // ListaOperadoraCartao stays unset and the view gets no list.
            if (operadorasResponse.Model.Any())
            {
                model.ListaOperadoraCartao = new SelectList(operadorasResponse.Model, "Key", "Value");
            }
            // The POS list comes from a separate service call, and its failure is handled the same
            // way as the operator list failure.
            var posResponse = posService.ListarSelecao();
            if (!posResponse)
            {
                Warning($"Ocorreu um erro ao seleciona os POS", true, 5000);
                return RedirectToAction("Pagamento", "Home", new
                {
                    codigopedido = codigoPedido,

                });
            }

            // The POS select list is built only when this operator-list condition holds.
            if (operadorasResponse.Model.Any())
            {
                model.ListaPOS = new SelectList(posResponse.Model, "Key", "Value");
            }

            // This chained assignment first copies the current culture into the UI culture, then
            // stores it in the ViewBag so the view formats amounts consistently.
            ViewBag.cultureContro = System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            #region Pagamento Pix | LIO

            // The cookie may be absent, so the null-conditional passes null to the helper. The
            // helper decides whether this method is taken on the LIO terminal.
            var coockieLIO = Request.Cookies.Get("PaymentMethodsLIO");
            model.IsCieloLio = SmartPosHelper.CurrentPaymentMethodIsAvaiableOnLIO(formaPagamento,coockieLIO?.Value);
            if (model.IsCieloLio)
            {
                // A LIO-eligible payment is logged with order and total so terminal sessions can
                // be matched later.
                App.AppFacade.Logger?.WriteInfo($"CodigoPedido:{model.CodigoPedido} - ValorTotal:{model.ValorTotal} - IsCieloLio:{model.IsCieloLio}");
            }

            #endregion Pagamento Pix | LIO



            return View(model);
        }

        /// <summary>
        /// Validates and records a manually entered payment. Errors collect in both the local
        /// valido flag and ModelState. Either one being false re-renders the form, and only a fully
        /// valid post reaches the cash register check and AdicionarPagamento.
        /// </summary>
        [HttpPost]
        public ActionResult AddPagamento(AddPagamentoViewModel model)
        {
            var valido = true;
            try
            {
                var fabrica = App.AppFacade.CriarServiceFactory();
                var vendaHubService = fabrica.CriarVendaHubService();
                var formaPagamentoService = fabrica.CriarFormaPagamentoService();
                var operadoraCartaoService = fabrica.CriarOperadoraCartaoService();
                var posService = fabrica.CriarPosService();

                // A zero or negative amount skips the balance check entirely, because the service
                // call would only reject it again.
                if (model.ValorRecebido <= 0)
                {
                    valido = false;
                    ModelState.AddModelError("ValorRecebido", HomeControllerRes.ValorMaiorZero);
                }
                else
                {
                    // Asks the order whether this amount can still be accepted. When refused, a
                    // model value below the amount is the remaining balance. For example, with
                    // 30.00 left and 50.00 entered, the form shows ValorExcede and ValorRestante
                    // becomes 30.00. A refusal with no usable balance redirects to Index.
                    var valorSaldoResponse = vendaHubService.PermitirPagamento(model.CodigoPedido, model.ValorRecebido);
                    if (!valorSaldoResponse)
                    {
                        if (valorSaldoResponse.Model.HasValue && valorSaldoResponse.Model < model.ValorRecebido)
                        {
                            valido = false;
                            ModelState.AddModelError("ValorRecebido", HomeControllerRes.ValorExcede);
                            model.ValorRestante = valorSaldoResponse.Model ?? decimal.Zero;
                        }
                        else
                        {
                            Warning(valorSaldoResponse.Message, true, 5000);
                            return RedirectToAction("Index", "Home");
                        }
                    }

                }

                // Checks the operator requirement only when none was chosen. A failed lookup
                // counts the same as a required operator, so the user must pick one either way.
                if (!model.CodigoOperadoraCartao.HasValue)
                {
                    var requerOperadoraResponse = formaPagamentoService.RequerOperadoraCartao(model.CodigoFormaPagto);
                    if (!requerOperadoraResponse)
                    {
                        ModelState.AddModelError("CodigoOperadoraCartao", HomeControllerRes.SelecioneOperadora);
                        valido = false;
                    }
                    else if (requerOperadoraResponse.Model)
                    {
                        ModelState.AddModelError("CodigoOperadoraCartao", HomeControllerRes.SelecioneOperadora);
                        valido = false;
                    }
                }

                // PixOnline skips the data requirements here, because its authorization number
                // only exists after the charge is generated in AddPagamentoPix.
                if (model.CodigoFormaPagto != (short)FormasPagamento.PixOnline)
                {
                    var requerDadosResponse = formaPagamentoService.RequerDadosPagamento(model.CodigoFormaPagto);
                    if (!requerDadosResponse)
                    {
                        ModelState.AddModelError("NumeroAutorizacaoCartao", requerDadosResponse.Message);
                        valido = false;
                    }

                    // The method's requirement flags (POS, operator code, authorization number)
                    // decide which further fields must be filled.
                    var dadosPgtoObrigacao = requerDadosResponse.Model;
                    if (dadosPgtoObrigacao.RequerPos)
                    {
                        if (!model.CodigoPos.HasValue)
                        {
                            valido = false;
                            ModelState.AddModelError("CodigoPOS", HomeControllerRes.SelecionePOS);
                        }
                    }

                    if (dadosPgtoObrigacao.RequerCodigoOperadoraCartao)
                    {
                        if (!model.CodigoOperadoraCartao.HasValue)
                        {
                            valido = false;
                            // When the operator code is required and missing, the error uses the
                            // Pix-key text from InformeChavePIX, attached to the
                            // CodigoOperadoraCartao field.
                            string strValuWarning = HomeControllerRes.InformeChavePIX;
                            ModelState.AddModelError("CodigoOperadoraCartao", strValuWarning);
                        }
                    }

                    if (dadosPgtoObrigacao.RequerNumeroAutorizacao)
                    {
                        if ((model.NumeroAutorizacaoCartao == null) || (model.NumeroAutorizacaoCartao.Trim().Length == 0))
                        {
                            valido = false;
                            // A blank or whitespace-only number counts as missing. Instant Pix
                            // gets the Pix-identification text, and every other method gets the
                            // card-authorization text.
                            string strValuWarning = model.CodigoFormaPagto != (short)FormasPagamento.PixPagtoInstantaneo ? HomeControllerRes.InformeNumeroAutorizacaoCartao : HomeControllerRes.InformeIdentificacaoPIX;
                            ModelState.AddModelError("NumeroAutorizacaoCartao", strValuWarning);
                        }
                    }
                }

                // The select lists are not posted back, so they are reloaded before the form is
                // shown again with its errors.
                if (!ModelState.IsValid || !valido)
                {
                    var operadorasResponse = operadoraCartaoService.ListarSelecao(model.CodigoFormaPagto);
                    if (!operadorasResponse)
                    {
                        Warning($"Ocorreu um erro ao seleciona as operadoras", true, 5000);
                        return RedirectToAction("Pagamento", "Home", new
                        {
                            codigopedido = model.CodigoPedido,

                        });
                    }

                    if (operadorasResponse.Model.Any())
                    {
                        model.ListaOperadoraCartao = new SelectList(operadorasResponse.Model, "Key", "Value");
                    }

                    var posResponse = posService.ListarSelecao();
                    if (!posResponse)
                    {
                        Warning($"Ocorreu um erro ao seleciona os POS", true, 5000);
                        return RedirectToAction("Pagamento", "Home", new
                        {
                            codigopedido = model.CodigoPedido,

                        });
                    }

                    if (operadorasResponse.Model.Any())
                    {
                        model.ListaPOS = new SelectList(posResponse.Model, "Key", "Value");
                    }
                    return View(model);
                }

                // Valid PixOnline posts record nothing here and move to the Pix page. The amount
                // is formatted with the invariant culture so it binds back as a decimal (12.5
                // becomes "12.5", not "12,5"). gerarQRCodePix is not passed, so it binds as false
                // there. AddPagamentoPix has no forcarPixManual parameter, so that value only
                // travels in the query string.
                if (model.CodigoFormaPagto == (short)FormasPagamento.PixOnline)
                {
                    return RedirectToAction("AddPagamentoPix", "Pagamento", new
                    {
                        formaPagamento = model.CodigoFormaPagto,
                        codigoPedido = model.CodigoPedido,
                        valorRecebido = model.ValorRecebido.ToString(System.Globalization.CultureInfo.InvariantCulture),
                        forcarPixManual = true
                    });
                }

                // Payments must be booked to the current user's open cash register. A successful
                // response with no value means none is open, and the user is told to open one.
                var caixaAbertoResponse = vendaHubService.VerificarCaixaAberto(User.Identity.Name);
                if (!caixaAbertoResponse)
                {
                    Warning($"Ocorreu um erro ao verificar o caixa", true, 5000);
                    return RedirectToAction("Pagamento", "Home", new
                    {
                        codigopedido = model.CodigoPedido,

                    });
                }
                if (!caixaAbertoResponse.Model.HasValue)
                {
                    Danger($"{HomeControllerRes.AbrirSeuCaixa}", true, 5000);
                    return RedirectToAction("Pagamento", "Home", new
                    {
                        codigopedido = model.CodigoPedido
                    });
                }
                var codigoCaixa = caixaAbertoResponse.Model.Value;

                // Manual entries are always recorded as a single installment and tagged "Mobile".
                var pagamentoDto = new PagamentoInfoModel
                {
                    CodigoCaixa = codigoCaixa,
                    CodigoPedido = model.CodigoPedido,
                    CodigoFormaPagamento = model.CodigoFormaPagto,
                    Valor = model.ValorRecebido,
                    OperadoraCartao = model.CodigoOperadoraCartao,
                    NumeroAutorizacao = model.NumeroAutorizacaoCartao,
                    NsuTransacao = model.NsuTransacao,
                    NroParcelas = 1,
                    Observacao = "Mobile",
                    CodigoPos = model.CodigoPos
                };

                // Recording uses the service creator from CriarServiceCreator rather than the
                // factory used for the checks above. On success or failure the user returns to the
                // order's payment page.
                var pagamentoResponse = App.AppFacade.CriarServiceCreator().CriarPagamentoService().AdicionarPagamento(pagamentoDto);
                if (!pagamentoResponse)
                {
                    Danger(pagamentoResponse.Message, true, 5000);
                    return RedirectToAction("Pagamento", "Home", new
                    {
                        codigopedido = model.CodigoPedido,

                    });
                }
                return RedirectToAction("Pagamento", "Home", new
                {
                    codigopedido = model.CodigoPedido,

                });
            }
            catch (ResponseException ex)
            {
                // A ResponseException carries a service response, which is logged before the user
                // sees a warning and goes to Index.
                App.AppFacade.Logger?.WriteResponse(ex.Response);
                Warning(ex.Message, true, 5000);
                return RedirectToAction("Index", "Home");
            }
            catch (Exception ex)
            {
                // Any other exception is logged and shown as a danger message, then the user is
                // sent to Index.
                App.AppFacade.Logger?.WriteException(ex);
                Danger(ex.Message, true, 5000);
                return RedirectToAction("Index", "Home");
            }
        }

        /// <summary>
        /// Receives a payment completed on the LIO terminal as query-string values. It records the
        /// payment unless the terminal transaction was already registered for the order.
        /// </summary>
        [HttpGet]
        public ActionResult AddPagamentoCielo(AddPagamentoCieloViewModel model)
        {

            try
            {
                var fabrica = App.AppFacade.CriarServiceFactory();
                var vendaHubService = fabrica.CriarVendaHubService();
                var logGeralService = fabrica.CriarLogGeralService();

                // The open-register check comes first, so a LIO payment is never recorded without
                // a cash register code.
                var caixaAbertoResponse = vendaHubService.VerificarCaixaAberto(User.Identity.Name);

                if (!caixaAbertoResponse)
                {
                    Warning($"Ocorreu um erro ao verificar o caixa", true, 5000);
                    return RedirectToAction("Pagamento", "Home", new
                    {
                        codigopedido = model.CodigoPedido,

                    });
                }

                if (!caixaAbertoResponse.Model.HasValue)
                {
                    Danger($"{HomeControllerRes.AbrirSeuCaixa}", true, 5000);
                    return RedirectToAction("Pagamento", "Home", new
                    {
                        codigopedido = model.CodigoPedido,


                    });
                }
                var codigoCaixa = caixaAbertoResponse.Model.Value;

                // The terminal reports cents, so 1250 becomes 12.50. Zero or negative results are
                // rejected next.
                var valorPagamento = model.ValorEmCentavos / (decimal)100.0;

                if (valorPagamento <= 0)
                {
                    Warning(HomeControllerRes.ValorMaiorZero, false, 5000);
                    return RedirectToAction("Pagamento", "Home", new
                    {
                        codigopedido = model.CodigoPedido,
                    });
                }

                // A refused balance check is logged with every terminal detail, including the raw
                // terminal JSON, because the customer may already have been charged on the device.
                var valorSaldoResponse = vendaHubService.PermitirPagamento(model.CodigoPedido, valorPagamento);
                if (!valorSaldoResponse)
                {
                    App.AppFacade.Logger?.WriteAlert($"CodigoPedido:{model.CodigoPedido} - AuthCode:{model.AuthCode} - CieloCode:{model.CieloCode} - Valor:{valorPagamento} - CodigoPos:{model.CodigoPos}");
                    App.AppFacade.Logger?.WriteResponse(valorSaldoResponse);
                    App.AppFacade.Logger?.WriteInfo(model.CieloResponseJson);

                    // When the returned balance is below the charged amount, the user goes back to
                    // the order's payment page with ValorExcede. Every other refusal goes to
                    // Index.
                    if (valorSaldoResponse.Model.HasValue && valorSaldoResponse.Model < valorPagamento)
                    {
                        Warning(HomeControllerRes.ValorExcede, false, 5000);
                        return RedirectToAction("Pagamento", "Home", new
                        {
                            codigopedido = model.CodigoPedido,

                        });
                    }

                    Danger(valorSaldoResponse.Message, false, 5000);
                    return RedirectToAction("Index", "Home");
                }

                // CieloCode fills both the transaction id and, when it parses as a 64-bit integer,
                // the NSU. The origin marks the payment as coming from automatic integration.
                var pagamentoDto = new PagamentoInfoModel
                {
                    CodigoCaixa = codigoCaixa,
                    CodigoPedido = model.CodigoPedido,
                    CodigoFormaPagamento = model.CodigoFormaPagamento,
                    Valor = valorPagamento,
                    OperadoraCartao = SmartPosHelper.ConverterCartaoParaInt(model.Bandeira),
                    NumeroAutorizacao = model.AuthCode,
                    IdTransacao = model.CieloCode,
                    NsuTransacao = Common.Helper.ToInt64OrNull(model.CieloCode),
                    NroParcelas = 1,
                    Observacao = "Consumer App - LIO",
                    Origem = Common.PedidoOrigens.AutoIntegracao
                };


                // The payment counts as integrated with automation only when the transaction id is
                // non-empty and the NSU parsed to a number.
                if (!string.IsNullOrEmpty(pagamentoDto.IdTransacao))
                {
                    //se foi informado o NSU, o pagamento é marcado como integrado à automação
                    if (pagamentoDto.NsuTransacao != null)
                    {
                        pagamentoDto.IntegradoAutomacao = true;
                    }
                }



                // This check detects a terminal transaction already recorded on the order, so a
                // repeated callback does not count the same payment twice.
                var pagamentoIntegradoResponse = vendaHubService.VerificarPagamentoIntegrado(model.CodigoPedido, pagamentoDto);
                if (!pagamentoIntegradoResponse)
                {
                    Danger(pagamentoIntegradoResponse.Message, false, 5000);
                    return RedirectToAction("Index", "Home");
                }

                // A duplicate is logged as an alert, also written to the general log with the
                // current user, and then reported without adding anything.
                if (pagamentoIntegradoResponse.Model)
                {
                    var strMensagem = $"Autorização existente: CodigoPedido:{model.CodigoPedido} - AuthCode:{model.AuthCode} - CieloCode:{model.CieloCode} - Valor:{valorPagamento} - CodigoPos:{model.CodigoPos}";
                    App.AppFacade.Logger?.WriteAlert(strMensagem);

                    var logGeral = new NovoLogParam()
                    {
                        Origem = "Consumer App - LIO",
                        CodigoOrigem = model.CodigoPedido,
                        Descricao = strMensagem,
                        CodigoUsuario = CurrentUserComanda.CodigoUsuario
                    };

                    logGeralService.Criar(logGeral);

                    Warning("Pagamento já integrado", true, 5000);

                    return RedirectToAction("Pagamento", "Home", new
                    {
                        codigopedido = model.CodigoPedido,

                    });
                }
                //contabiliza o pagamento
                var pagamentoResponse = App.AppFacade.CriarServiceCreator().CriarPagamentoService().AdicionarPagamento(pagamentoDto);

                // A failed insert only shows a danger message. The redirect below runs in both
                // cases.
                if (!pagamentoResponse)
                {
                    Danger($"Não foi possível adicionar o pagamento.", false, 5000);
                }

                return RedirectToAction("Pagamento", "Home", new
                {
                    codigopedido = model.CodigoPedido,

                });
            }


            catch (ResponseException ex)
            {
                App.AppFacade.Logger?.WriteResponse(ex.Response);
                Warning(ex.Message, true, 5000);
                return RedirectToAction("Index", "Home");
            }
            catch (Exception ex)
            {
                App.AppFacade.Logger?.WriteException(ex);
                Danger(ex.Message, true, 5000);
                return RedirectToAction("Index", "Home");
            }

        }

        /// <summary>
        /// Reverses (deletes) one payment on behalf of the current user. It sets a flash message
        /// for the next page and also returns JSON with icon, message and success for the calling
        /// script.
        /// </summary>
        [HttpPost]
        public ActionResult EstornarPagamento(int codigoPedido, int codigoPagamento)
        {
            var fabrica = App.AppFacade.CriarServiceFactory();
            var vendaHubService = fabrica.CriarVendaHubService();
            var excludeParams = new ExclusaoPagamentoParam { CodigoUsuario = CurrentUserComanda.CodigoUsuario };
            var executionResponse = vendaHubService.ExcluirPagamento(codigoPagamento, excludeParams);
            if (!executionResponse.Success)
            {
                Warning(executionResponse.Message, false, 5000);
            }
            else
            {
                Success($"{HomeControllerRes.PagamentoEstornado}", true, 5000);
            }
            return Json(new
            {
                icon = executionResponse.Success
              ? "fa fa-info-circle"
              : "fa fa-times-circle",
                message = executionResponse.Message,
                success = executionResponse.Success
            });
        }

        /// <summary>
        /// Shows the Pix payment page for an order. When gerarQRCodePix is true and the method is
        /// PixOnline, it also creates the charge at the Pix provider and puts the transaction and
        /// its expiry on the model.
        /// </summary>
        public async Task<ActionResult> AddPagamentoPix(short formaPagamento, int codigoPedido, decimal valorRecebido, bool gerarQRCodePix = false)
        {
            try
            {

                var fabrica = App.AppFacade.CriarServiceFactory();
                var vendaHubService = fabrica.CriarVendaHubService();
                var formaPagamentoService = fabrica.CriarFormaPagamentoService();
                var operadoraCartaoService = fabrica.CriarOperadoraCartaoService();
                var posService = fabrica.CriarPosService();

                // The order must pass edit validation from the Mobile origin, including the
                // delivery and order-closing checks, before a charge can be prepared.
                var validacaoParam = new ValidacaoEdicaoParam
                {
                    Origem = OrigemOperacao.Mobile,
                    ValidarDelivery = true,
                    ValidarPedidoEmFechamento = true
                };
                var validacaoAlteracao = vendaHubService.ValidarEdicao(codigoPedido, validacaoParam);
                if (!validacaoAlteracao.Success)
                {
                    Warning(validacaoAlteracao.Message, true, 5000);
                    return RedirectToAction("Index", "Home");
                }

                // This summary puts totals under Totais, unlike the ResumirPagamento model used by
                // the GET AddPagamento.
                var responsePedido = vendaHubService.SelecionarResumoValores(codigoPedido);

                if (!responsePedido)
                {
                    Warning($"{HomeControllerRes.ErroLocalizarOPedido}", true, 5000);
                    return RedirectToAction("Index", "Home");
                }
                var resumoModel = responsePedido.Model;

                if (resumoModel.ValorRestantePagar <= 0)
                {
                    Warning($"{HomeControllerRes.ValorRestante}", true, 5000);
                    return RedirectToAction("Pagamento", "Home", new
                    {
                        codigopedido = codigoPedido,

                    });
                }

                var model = new AddPagamentoPixViewModel
                {
                    CodigoPedido = codigoPedido,
                    CodigoFormaPagto = formaPagamento,
                    ValorRecebido = valorRecebido,
                    ValorRestante = resumoModel.ValorRestantePagar,
                    ValorTotal = responsePedido.Model.Totais.ValorTotal,
                    QtdPessoas = responsePedido.Model.Totais.QuantidadePessoas,
                };

                var formaPagamentoResponse = formaPagamentoService.Selecionar(formaPagamento);
                if (!formaPagamentoResponse)
                {
                    Warning($"Ocorreu um erro ao seleciona a forma de pagamento", true, 5000);
                    return RedirectToAction("Pagamento", "Home", new
                    {
                        codigopedido = codigoPedido,

                    }); ;
                }

                model.DescricaoFormaPagto = formaPagamentoResponse.Model.Descricao;
                var operadorasResponse = operadoraCartaoService.ListarSelecao(model.CodigoFormaPagto);
                if (!operadorasResponse)
                {
                    Warning($"Ocorreu um erro ao seleciona as operadoras", true, 5000);
                    return RedirectToAction("Pagamento", "Home", new
                    {
                        codigopedido = codigoPedido,

                    });

                }
                if (operadorasResponse.Model.Any())
                {
                    model.ListaOperadoraCartao = new SelectList(operadorasResponse.Model, "Key", "Value");
                }
                var posResponse = posService.ListarSelecao();
                if (!posResponse)
                {
                    Warning($"Ocorreu um erro ao seleciona os POS", true, 5000);
                    // This redirect names only the action, so it stays in this controller, unlike
                    // the Home redirects above.
                    return RedirectToAction("Pagamento", new
                    {
                        codigopedido = codigoPedido,

                    });
                }
                if (operadorasResponse.Model.Any())
                {
                    model.ListaPOS = new SelectList(posResponse.Model, "Key", "Value");
                }

                if (model.CodigoFormaPagto == (short)FormasPagamento.PixOnline && gerarQRCodePix)
                {
                    // ThrowWhenFalse turns a failed client lookup into an exception, which the
                    // catch below turns into a redirect with the error text.
                    var clienteResponse = fabrica.CriarClienteService().SelecionarPorPedido(model.CodigoPedido);
                    clienteResponse.ThrowWhenFalse();
                    var cliente = clienteResponse.Model;

                    // The payer's name, email and document come from the order's client and fall
                    // back to the subscription holder. Nome falls back only when null, while Email
                    // and the document also fall back when empty.
                    var assinaturaValidadaResonse = App.LocalFlyweigth.ObterAssinatura(false);
                    var pixService = fabrica.CriarPixOnlineService();
                    pixService.DefinicoesPagtoPix = new DefinicoesPagamentoPix
                    {
                        CodigoPedido = model.CodigoPedido,
                        CodigoFormaPagamento = model.CodigoFormaPagto,
                        CodigoOperadoraCartao = model.CodigoOperadoraCartao,
                        ValorPix = model.ValorRecebido,
                        Nome = cliente?.Nome ?? assinaturaValidadaResonse.Cliente.Nome,
                        Email = !string.IsNullOrEmpty(cliente?.Email) ? cliente.Email : assinaturaValidadaResonse.Cliente.Email,
                        CnpjOuCpf = !string.IsNullOrEmpty(cliente?.Documento) ? cliente.Documento : assinaturaValidadaResonse.Cliente.DocumentoPrincipal
                    };
                    // Creates the charge at the provider. A failed or empty result throws with the
                    // provider's error message, so no partial transaction reaches the view.
                    var pagaPixTransactionResponse = await pixService.GerarPagamento();

                    if (!pagaPixTransactionResponse || pagaPixTransactionResponse.Model == null)
                    {
                        throw new Exception(pagaPixTransactionResponse.ErrorMessage);
                    }
                    model.TransacaoPagtoPix = pagaPixTransactionResponse.Model;
                    // The provider's PagamentoId becomes the authorization number that
                    // AdicionarPagamentoPix later requires.
                    model.NumeroAutorizacaoCartao = model.TransacaoPagtoPix.PagamentoId;
                    var expiraEm = 10;
                    // The page's expiry is ten minutes from now in server local time.
                    model.ExpiresAt = DateTime.Now.AddMinutes(expiraEm);
                }
                ViewBag.cultureContro = System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

                return View(model);
            }
            catch (Exception ex)
            {
                // Every failure, including the thrown provider error, is logged and its message
                // shown before the user returns to the order's payment page.
                App.AppFacade.Logger?.WriteException(ex);

                Warning($"Ocorreu algum erro ao tentar adicionar um pagamento. Tente Novamente!. Erro: " + ex.Message, true, 5000);
                return RedirectToAction("Pagamento", "Home", new
                {
                    codigopedido = codigoPedido,

                }); ;
            }
        }

        /// <summary>
        /// Returns the Pix status for the page to poll (GET is allowed for JSON). A payment is
        /// recorded only when the provider reports the Confirmado status. Otherwise, including a
        /// null response, it returns success false.
        /// </summary>
        public async Task<ActionResult> VerificarPagamentoPix(int codigoPedido, string pagamentoIdPix, decimal valorRecebido)


        {
            try
            {
                var pixService = App.AppFacade.CriarServiceFactory().CriarPixOnlineService();
                pixService.DefinicoesPagtoPix = new DefinicoesPagamentoPix
                {
                    CodigoPedido = codigoPedido,
                    PagamentoId = pagamentoIdPix
                };
                var consultaTransacaoResponse = await pixService.VerificarStatus(pagamentoIdPix);
                var transacaoResult = consultaTransacaoResponse?.Model;
                // The provider reports status as text, so it is compared with the Description
                // attribute of StatusTransacaoPix.Confirmado.
                var statusDescricao = EnumHelper.GetDescription<StatusTransacaoPix>(StatusTransacaoPix.Confirmado);

                if (transacaoResult?.Status == statusDescricao)
                {
                    // The amount and authorization come from the confirmed transaction rather than
                    // from the request values. The operator is fixed to CodigoCartao.Pix so
                    // AdicionarPagamentoPix's operator checks pass.
                    var model = new AddPagamentoPixViewModel
                    {
                        CodigoPedido = codigoPedido,
                        CodigoFormaPagto = (short)FormasPagamento.PixOnline,
                        CodigoOperadoraCartao = (short)CodigoCartao.Pix,
                        ValorRecebido = transacaoResult.ValorPix,
                        TransacaoPagtoPix = transacaoResult,
                        NumeroAutorizacaoCartao = transacaoResult.PagamentoId
                    };
                    var adicionarPagamentoResult = AdicionarPagamentoPix(model);
                    if (adicionarPagamentoResult.Success)
                    {
                        Success($"{adicionarPagamentoResult.Message}", true, 5000);
                        // On success, the JSON success flag reports the status query's outcome. On
                        // failure below, it reports the recording outcome instead.
                        return Json(new
                        {
                            icon = consultaTransacaoResponse.Success
                              ? "fa fa-info-circle"
                              : "fa fa-times-circle",
                            message = adicionarPagamentoResult.Message,
                            success = consultaTransacaoResponse.Success
                        }, JsonRequestBehavior.AllowGet);

                    }
                    else
                    {
                        Warning($"{adicionarPagamentoResult.Message}", true, 5000);
                        return Json(new
                        {
                            icon = consultaTransacaoResponse.Success
                           ? "fa fa-info-circle"
                           : "fa fa-times-circle",
                            message = adicionarPagamentoResult.Message,
                            success = adicionarPagamentoResult.Success
                        }, JsonRequestBehavior.AllowGet);

                    }

                }
            }
            catch (Exception ex)
            {
                App.AppFacade.Logger?.WriteException(ex);

                Warning($"Ocorreu algum erro ao tentar verificar o status o Pix!", true, 5000);
                return Json(new
                {
                    icon = "fa fa-times-circle",
                    message = "Ocorreu algum erro ao tentar verificar o status o Pix!",
                    success = false,

                }, JsonRequestBehavior.AllowGet);
            }
            return Json(new
            {
                success = false,
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Asks the provider to cancel the charge. If the returned transaction is already
        /// Confirmado, the charge was paid before cancellation, so it is recorded as a payment
        /// instead of being reported cancelled.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> CancelarPix(int codigoPedido, string pagamentoIdPix, decimal valorRecebido)
        {
            try
            {
                var pixService = App.AppFacade.CriarServiceFactory().CriarPixOnlineService();
                pixService.DefinicoesPagtoPix = new DefinicoesPagamentoPix
                {
                    CodigoPedido = codigoPedido,
                    PagamentoId = pagamentoIdPix
                };

                // The cancel call's result goes through the same confirmed-status check as
                // VerificarPagamentoPix.
                var consultaTransacaoResponse = await pixService.CancelarPagamento(pagamentoIdPix);
                var transacaoResult = consultaTransacaoResponse?.Model;
                var statusDescricao = EnumHelper.GetDescription<StatusTransacaoPix>(StatusTransacaoPix.Confirmado);

                if (transacaoResult?.Status == statusDescricao)
                {
                    var model = new AddPagamentoPixViewModel
                    {
                        CodigoPedido = codigoPedido,
                        CodigoFormaPagto = (short)FormasPagamento.PixOnline,
                        CodigoOperadoraCartao = (short)CodigoCartao.Pix,
                        ValorRecebido = transacaoResult.ValorPix,
                        TransacaoPagtoPix = transacaoResult,
                        NumeroAutorizacaoCartao = transacaoResult.PagamentoId
                    };
                    var adicionarPagamentoResult = AdicionarPagamentoPix(model);
                    if (adicionarPagamentoResult.Success)
                    {
                        Success($"{adicionarPagamentoResult.Message}", true, 5000);
                        return Json(new
                        {
                            icon = consultaTransacaoResponse.Success
                              ? "fa fa-info-circle"
                              : "fa fa-times-circle",
                            message = adicionarPagamentoResult.Message,
                            success = consultaTransacaoResponse.Success
                        });
                    }

                    else
                    {
                        Warning($"{adicionarPagamentoResult.Message}", true, 5000);
                        return Json(new
                        {
                            icon = consultaTransacaoResponse.Success
                               ? "fa fa-info-circle"
                               : "fa fa-times-circle",
                            message = adicionarPagamentoResult.Message,
                            success = consultaTransacaoResponse.Success
                        });
                    }
                }
                else
                {
                    // Any non-confirmed status, including a null result, is reported as a
                    // successful cancellation. The JSON success flag mirrors the cancel call's own
                    // Success.
                    Success($"Cancelamento Pix efetuado com sucesso!", true, 5000);
                    return Json(new
                    {
                        icon = consultaTransacaoResponse.Success
                            ? "fa fa-info-circle"
                            : "fa fa-times-circle",
                        message = "Cancelamento Pix efetuado com sucesso!",
                        success = consultaTransacaoResponse.Success
                    });
                }

            }
            catch (Exception ex)
            {
                App.AppFacade.Logger?.WriteException(ex);

                Warning($"Ocorreu algum erro ao tentar cancelar o Pix!", true, 5000);
                return Json(new
                {
                    icon = "fa fa-times-circle",
                    message = "Ocorreu algum erro ao tentar cancelar o Pix!",
                    success = false,
                });
            }
        }

        /// <summary>
        /// Repeats every validation from the manual POST as exceptions, saves the Pix transaction
        /// as a payment request, then records the payment linked to it. Any exception is logged and
        /// turned into one fixed failure response, so the specific validation text reaches only the
        /// log.
        /// </summary>
        private IExecutionResponse AdicionarPagamentoPix(AddPagamentoPixViewModel model)
        {
            IExecutionResponse executionResponse;
            try
            {

                var fabrica = App.AppFacade.CriarServiceFactory();

                var vendaHubService = fabrica.CriarVendaHubService();
                var formaPagamentoService = fabrica.CriarFormaPagamentoService();
                var operadoraCartaoService = fabrica.CriarOperadoraCartaoService();
                var posService = fabrica.CriarPosService();

                var validacaoParam = new ValidacaoEdicaoParam
                {
                    Origem = OrigemOperacao.Mobile,
                    ValidarDelivery = true,
                    ValidarPedidoEmFechamento = true
                };
                // The order is checked again because the provider confirmation can arrive long
                // after the page was generated, when the order may be closing.
                vendaHubService.ValidarEdicao(model.CodigoPedido, validacaoParam).ThrowWhenFalse();

                var responsePedido = vendaHubService.SelecionarResumoValores(model.CodigoPedido);
                responsePedido.ThrowWhenFalse();
                var resumoModel = responsePedido.Model;

                if (model.ValorRecebido <= 0)
                {
                    throw new RuleValidationException(HomeControllerRes.ValorMaiorZero);
                }
                else
                {
                    // The received amount may not exceed what is left to pay. For example, with
                    // 40.00 remaining a 45.00 Pix fails with ValorExcede, even though the provider
                    // already confirmed it.
                    if (model.ValorRecebido > resumoModel.ValorRestantePagar)
                    {
                        throw new RuleValidationException(HomeControllerRes.ValorExcede);
                    }
                }

                if (!model.CodigoOperadoraCartao.HasValue)
                {
                    var requerOperadoraResponse = formaPagamentoService.RequerOperadoraCartao(model.CodigoFormaPagto);
                    requerOperadoraResponse.ThrowWhenFalse();
                    if (requerOperadoraResponse.Model)
                    {
                        throw new RuleValidationException(HomeControllerRes.SelecioneOperadora);
                    }
                }

                // Unlike the manual POST, a failed requirements lookup throws here before its
                // model is used.
                var requerDadosResponse = formaPagamentoService.RequerDadosPagamento(model.CodigoFormaPagto);
                requerDadosResponse.ThrowWhenFalse();
                var dadosPgtoObrigacao = requerDadosResponse.Model;

                if (dadosPgtoObrigacao.RequerPos && !model.CodigoPos.HasValue)
                {
                    throw new RuleValidationException(HomeControllerRes.SelecionePOS);
                }

                if (dadosPgtoObrigacao.RequerCodigoOperadoraCartao && !model.CodigoOperadoraCartao.HasValue)
                {
                    throw new RuleValidationException(HomeControllerRes.InformeChavePIX);
                }

                if (dadosPgtoObrigacao.RequerNumeroAutorizacao && (model.NumeroAutorizacaoCartao == null || model.NumeroAutorizacaoCartao.Trim().Length == 0))
                {
                    throw new RuleValidationException(HomeControllerRes.InformeIdentificacaoPIX);
                }

                var caixaAbertoResponse = vendaHubService.VerificarCaixaAberto(User.Identity.Name);
                caixaAbertoResponse.ThrowWhenFalse();

                if (!caixaAbertoResponse.Model.HasValue)
                {
                    throw new RuleValidationException(HomeControllerRes.AbrirSeuCaixa);
                }
                var codigoCaixa = caixaAbertoResponse.Model.Value;

                #region Salvar transação Pix

                // The Pix transaction is saved first, and its returned key (CodSolicPagto) links
                // the payment recorded below to this provider transaction.
                var solicitacaoPagamentoService = fabrica.CriarSolicitacaoPagamentoService();

                // Each provider identifier (payment id, reference, transaction id, end-to-end id),
                // the QR image, provider name and status is stored. CodigoOperadoraCartao.Value
                // assumes an operator code is set, and both callers set it to Pix.
                var dto = new global::Consumer.ServiceAbstractions.Services.Financas.SolicitacaoPagamentoModels.SolicitacaoPagamentoDto
                {
                    DataHora = DateTime.Now,
                    CodPedido = model.CodigoPedido,
                    CodigoFormaPagamento = model.CodigoFormaPagto,
                    CodigoOperadoraCartao = model.CodigoOperadoraCartao.Value,
                    Valor = model.ValorRecebido,
                    IdPagamento = model.TransacaoPagtoPix.PagamentoId,
                    IdReferencia = model.TransacaoPagtoPix.ReferenceId,
                    IdTransacao = model.TransacaoPagtoPix.PixTransactionId,
                    QrTransacao = model.TransacaoPagtoPix.PixImageInBase64,
                    TipoTransacao = model.TransacaoPagtoPix.PaymentMethodName,
                    Provedor = model.TransacaoPagtoPix.Provedor,
                    Situacao = model.TransacaoPagtoPix.Status,
                    IdEndToEnd = model.TransacaoPagtoPix.EndToEndId
                };

                // If the request cannot be saved, no payment is recorded. The message asks the
                // user to check the transaction with the provider before retrying.
                var solicPagtoRetorno = solicitacaoPagamentoService.Inserir(dto);
                if (!solicPagtoRetorno.Success)
                {
                    throw new RuleValidationException($"Não foi possível completar o pagamento. Antes de tentar novamente, verifique a situação da transação Pix com seu parceiro.");
                }
                var codSolicPagto = solicPagtoRetorno.Model;

                #endregion


                var pagamentoDto = new PagamentoInfoModel
                {
                    CodigoCaixa = codigoCaixa,
                    CodigoPedido = model.CodigoPedido,
                    CodigoFormaPagamento = model.CodigoFormaPagto,
                    Valor = model.ValorRecebido,
                    OperadoraCartao = model.CodigoOperadoraCartao,
                    NumeroAutorizacao = model.NumeroAutorizacaoCartao,
                    CodSolicPagto = codSolicPagto,
                    NsuTransacao = model.NsuTransacao,
                    NroParcelas = 1,
                    Observacao = "Mobile",
                    CodigoPos = model.CodigoPos
                };

                // A failure here comes after the payment request was already inserted, and it
                // surfaces as the same generic failure response.
                var pagamentoResponse = App.AppFacade.CriarServiceCreator().CriarPagamentoService().AdicionarPagamento(pagamentoDto);
                if (!pagamentoResponse)
                {
                    throw new RuleValidationException("Ocorreu um erro ao registrar o pagamento!");
                }
                executionResponse = new ExecutionResponse(true, "Pagamento Pix confirmado com sucesso!");
            }
            catch (Exception ex)
            {
                App.AppFacade.Logger?.WriteException(ex);
                // Every failure returns this same message. Callers show it as a warning and return
                // it in their JSON.
                executionResponse = new ExecutionResponse(false, "Não foi possível completar o pagamento. Antes de tentar novamente, verifique a situação da transação Pix com seu parceiro.");
            };

            return executionResponse;
        }
    }
}
