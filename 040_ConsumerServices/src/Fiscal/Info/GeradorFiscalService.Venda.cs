/*
 * Produces the sale note data for an order. GerarInfoNotaVenda validates the order and an optional
 * supplied NFINFO, maps the document model to a model code to find the station's series, and
 * otherwise picks the newest stored NFINFO for that order, code and series that is not yet linked
 * to an NFCE or NFE row. CriarInfoPedidoVenda then maps that row or starts a base note and fills
 * recipient, items, totals, payments, intermediary and additional information in that order.
 * Items, taxes, payments, recipient and intermediary that match stored ones keep their stored
 * Codigo, so a regenerated note carries the keys of the records it replaces. Failures become a
 * failed response, logged according to their kind.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels;
using Consumer.Services.Fiscal.Info.Modelos;
using Consumer.Services.PedidoOnline;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using MelvoLix.Commom;
using MelvoLix.Commom.NFeNFCe;

namespace Consumer.Services.Fiscal.Info
{
    public partial class GeradorFiscalService : ServiceContext
    {

        #region Venda

        /// <summary>
        /// Gerar as informacoes para emissao de NFe/NFCe de venda
        /// </summary>
        /// <param name="param">Parametros de entrada</param>
        /// <param name="modeloDoc">Modelo da nota de venda: NFeNFCe, Sat</param>
        /// <returns>Retorna objeto de resposta (de sucesso ou falha)</returns>
        public SingleResponse<NotasVendaResp> GerarInfoNotaVenda(DadosNotaVendaParam param, ModelosDocumentoFiscal modeloDoc)
        {
            SingleResponse<NotasVendaResp> response;

            try
            {
                NFeInfo nf;
                NFINFO nfInfoDB = null;

                // The order must exist; an unknown code ends in the RuleValidationException
                // handler with this message.
                var pedido = Db.PEDIDOS.Where(r => r.CODIGO == param.CodigoPedido).FirstOrDefault();
                if (pedido == null)
                    throw new RuleValidationException($"Pedido {param.CodigoPedido} não encontrado.");

                // A caller-supplied NFINFO must exist and belong to the same order; once it
                // passes, it is used whatever its model or series.
                if (param.CodNFInfo.HasValue)
                {
                    nfInfoDB = Db.NFINFO.Where(r => r.CODIGO == param.CodNFInfo.Value).FirstOrDefault();
                    if (nfInfoDB == null)
                        throw new RuleValidationException($"NFInfo {param.CodNFInfo} não encontrado.");

                    if (nfInfoDB.CODPEDIDO != param.CodigoPedido)
                        throw new RuleValidationException($"NFInfo {param.CodNFInfo} não pertence ao Pedido {param.CodigoPedido}.");
                }

                // Only NFeNFCe maps to model code 55; every other model, Sat included, looks up
                // its series under 65.
                short codModeloDoc;
                if (modeloDoc == ModelosDocumentoFiscal.NFeNFCe)
                    codModeloDoc = 55;
                else
                    codModeloDoc = 65;

                var resultSerie = srvSerieNF.RetornarSeriePorEstacao(codModeloDoc, param.CodigoEstacao);
                // A failed series lookup stops the method here through ThrowWhenFalse.
                resultSerie.ThrowWhenFalse();
                var numSerie = resultSerie.Model.SERIE;

                // Without a supplied NFINFO, the newest row for this order, model code and series
                // is reused, provided no NFCE or NFE row is linked to it; a linked row is never
                // picked, and a new note is started instead.
                if (nfInfoDB == null)
                {
                    nfInfoDB = Db.NFINFO.Where(r =>
                        r.CODPEDIDO == pedido.CODIGO &&
                        r.B06_MOD == codModeloDoc &&
                        r.B07_SERIE == numSerie &&
                        r.NFCE.Count() == 0 &&
                        r.NFE.Count() == 0
                    ).OrderByDescending(r => r.CODIGO).FirstOrDefault();
                }

                // A null nfInfoDB here makes CriarInfoPedidoVenda build a brand-new note.
                nf = CriarInfoPedidoVenda(param, modeloDoc, numSerie, pedido, nfInfoDB);
                if (nf == null)
                    throw new RuleValidationException($"Ocorreu um erro ao gerar as informações da nota fiscal.");

                if (nf.Itens == null)
                    throw new RuleValidationException($"Ocorreu um erro ao gerar as informações dos itens nota fiscal.");

                // An order with no item carrying ITEMPEDIDOFISCAL yields zero items and is refused
                // here.
                if (nf.Itens.Count == 0)
                    throw new RuleValidationException($"A quantidade de itens na nota é igual a 0.");

                response = new SingleResponse<NotasVendaResp>(new NotasVendaResp() { Nota = nf });
            }
            catch (RuleValidationException exception)
            {
                // Validation failures are logged as information and returned with only their
                // message, a ResponseException returns the inner response's content, and anything
                // else is logged with the exception and wrapped.
                Logger?.WriteInfo(exception.Message);
                response = new SingleResponse<NotasVendaResp>(false, exception.Message);
            }
            catch (ResponseException exResponse)
            {
                Logger?.WriteResponse(exResponse.Response);
                response = exResponse.Response.ToSingleResponse<NotasVendaResp>();
            }
            catch (Exception exception)
            {
                Logger?.WriteException(exception);
                response = new SingleResponse<NotasVendaResp>(exception);
            }

            return response;
        }

        /// <summary>
        /// Cria as informacoes da NF de venda com base nos dados do pedido.
        /// </summary>
        /// <param name="param">Informacoes referentes ao pedido.</param>
        /// <param name="modelo">Modelo da nota de venda.</param>
        /// <param name="serie">Nº da serie da nota.</param>
        /// <param name="pedido">Pedido que originou a nota.</param>
        /// <param name="nf">Se NFINFO é null é por que é a primeira vez que é gerado, caso contrario já existe uma NFINFO gerado e precisa ser atualizado</param>
        private NFeInfo CriarInfoPedidoVenda(
            DadosNotaVendaParam param,
            ModelosDocumentoFiscal modelo,
            short serie,
            PEDIDOS pedido,
            NFINFO nf
            )
        {
            NFeInfo nfinfo;
            try
            {
                // A stored row is mapped back and keeps its type, order, nature, series and tpNF;
                // a new note gets type 1, this order, nature "Venda", the resolved series and tpNF
                // 1.
                if (nf != null)
                {
                    var response = NFMapeamentoExtentions.CriarTudo(nf);
                    if (!response.Success)
                        throw new ResponseException(response);

                    nfinfo = response.Model;
                }
                else
                {
                    nfinfo = CriarNFBase(param, modelo);
                    nfinfo.CodNFTipo = 1;
                    nfinfo.CodPedido = pedido.CODIGO;
                    nfinfo.B04_natOp = "Venda";
                    nfinfo.B07_serie = serie;
                    nfinfo.B11_tpNF = 1;
                }

                // Set after the branch so both paths end with B25a_indFinal 1, replacing
                // ConstantesNF.IndFinalNormal from CriarNFBase.
                nfinfo.B25a_indFinal = 1;

                // The order of these steps matters. AtualizarNF sets B24_tpAmb and C21_CRT, which
                // later steps read, and items must exist before totals are summed. The recipient
                // step sets B25b_indPres, which PreencherIntermediador reads to decide whether an
                // intermediary is needed.
                AtualizarNF(nfinfo, param);

                PreencherDestinatarioPedidoVenda(nfinfo, param);
                nfinfo.Itens = CriarItensPedidoVenda(nfinfo, modelo);
                PreencherDadosTotalizacao(nfinfo);
                nfinfo.Pagamentos = CriarPagamentosPedidoVenda(nfinfo, modelo);
                PreencherIntermediador(nfinfo, pedido);
                PreencherDadosAdicionais(nfinfo, pedido, modelo);
            }
            catch (RuleValidationException exception)
            {
                // Both handlers log and rethrow, so GerarInfoNotaVenda still receives the
                // exception and logs it once more.
                Logger?.WriteError(exception.Message);
                throw exception;
            }
            catch (Exception exception)
            {
                Logger?.WriteException(exception);
                throw exception;
            }

            return nfinfo;
        }
        private void PreencherDestinatarioPedidoVenda(NFeInfo nfinfo, DadosNotaVendaParam param)
        {
            SingleResponse<DadosDestinatarioResp> response;
            // Model 65 uses the NFCe recipient query with the delivery flag; any other model uses
            // the NFe query, which needs CodigoIbgeMunicipioDestinatario to have a value. Both
            // rely on CodPedido being set.
            if (nfinfo.B06_mod == 65)
                response = srvNf.SelecionarDadosDestinatarioNFCe(nfinfo.CodPedido.Value, param.EntregaDomicilio);
            else
                response = srvNf.SelecionarDadosDestinatarioNFe(nfinfo.CodPedido.Value, param.CodigoIbgeMunicipioDestinatario.Value);

            if (!response.Success)
                throw new ResponseException(response);

            var destinatario = response.Model.Destinatario;
            // The returned recipient replaces the note's one but inherits its Codigo, so the
            // stored recipient record keeps its key; a null recipient leaves the note without one.
            if (destinatario != null && nfinfo.Destinatario != null)
                destinatario.Codigo = nfinfo.Destinatario.Codigo;

            nfinfo.Destinatario = destinatario;
            // The presence indicator comes from the same response and overrides the presencial
            // default of CriarNFBase.
            nfinfo.B25b_indPres = (short)response.Model.Indicador;

            Logger?.WriteInfo("Executou");
        }
        /// <summary>
        /// Only order items with an ITEMPEDIDOFISCAL row become note items, taken in CODIGO order
        /// and renumbered from 1 on every call. Quantity, prices, discount and surcharge come from
        /// that fiscal row, and tax data is looked up per product.
        /// </summary>
        private List<NFeItem> CriarItensPedidoVenda(NFeInfo nfe, ModelosDocumentoFiscal modelo)
        {
            List<NFeItem> nItens = new List<NFeItem>();

            PRODUTODETALHE itemDetalhe;
            PRODUTOS produto = null;
            NFeItem nItem;

            InfoIcms infoIcms;
            InfoPis infoPis;
            InfoCofins infoCofins;

            NFeItemIcms nIcms;
            NFeItemPis nPis;
            NFeItemCofins nCofins;

            short numItem = 0;
            decimal valorTransparencia;
            foreach (ITENSPEDIDO item in Db.ITENSPEDIDO.Where(r => r.CODIGOPEDIDO == nfe.CodPedido && r.ITEMPEDIDOFISCAL != null).OrderBy(r => r.CODIGO))
            {
                numItem++;

                itemDetalhe = Db.PRODUTODETALHE.Where(r => r.CODIGO == item.CODIGOPRODUTODETALHE).FirstOrDefault();
                produto = itemDetalhe.PRODUTOS;

                infoIcms = srvTributo.SelecionarInfoIcms(itemDetalhe.CODIGOPRODUTO);
                infoPis = srvTributo.SelecionarInfoPis(itemDetalhe.CODIGOPRODUTO);
                infoCofins = srvTributo.SelecionarInfoCofins(itemDetalhe.CODIGOPRODUTO);

                // Transparency is VALORBRUTO times ALIQUOTATRANSPARENCIA over 100 at two decimals,
                // or 0 when the product has no rate; 50.00 at 4.20 gives 2.10. Zero is stored as
                // null below.
                valorTransparencia = 0;
                if (produto.ALIQUOTATRANSPARENCIA.HasValue)
                {
                    valorTransparencia = (item.ITEMPEDIDOFISCAL.VALORBRUTO * produto.ALIQUOTATRANSPARENCIA.Value / 100).Truncar(2);
                }

                // An item already on the note for this order item is updated in place and keeps
                // its key; stored items whose order item no longer qualifies are left out of the
                // returned list.
                nItem = nfe.Itens.Where(r => r.CodItemPedido == item.CODIGO).FirstOrDefault();
                if (nItem == null)
                {
                    nItem = new NFeItem()
                    {
                        CodPrdutoDetalhe = itemDetalhe.CODIGO,
                        CodItemPedido = item.CODIGO,
                        I02_cProd = itemDetalhe.CODIGO.ToString()
                    };
                }

                nItem.H02_nItem = numItem;

                // The product name field is cleared on every call.
                nItem.I04_xProd = null;

                // The CFOP comes from the product's ICMS data rather than from a parameter.
                nItem.I08_CFOP = infoIcms.Cfop;
                nItem.I10_qCom = item.ITEMPEDIDOFISCAL.QUANTIDADE;
                nItem.I10a_vUnCom = item.ITEMPEDIDOFISCAL.VALORUNITARIO;
                nItem.I11_vProd = item.ITEMPEDIDOFISCAL.VALORBRUTO;

                nItem.I14_qTrib = nItem.I10_qCom;
                nItem.I14a_vUnTrib = nItem.I10a_vUnCom;
                nItem.I17_vDesc = item.ITEMPEDIDOFISCAL.VALORRATEIODESCONTO;
                nItem.I17a_vOutro = item.ITEMPEDIDOFISCAL.VALORRATEIOACRESCIMO;
                nItem.I17b_indTot = 1;
                nItem.M02_vTotTrib = valorTransparencia.RetornarNuloSe(0);

                // ICMS is computed on the net VALORLIQUIDO, while PIS and COFINS below use
                // I11_vProd, the gross value; the item's ICMSDESONDESCNF is passed as a short. The
                // previous tax record's Codigo is copied onto each new result so stored tax rows
                // keep their keys.
                nIcms = CalculadoraImpostos.CalcularIcms(infoIcms, item.ITEMPEDIDOFISCAL.VALORLIQUIDO, configNF.FormaCalcIcmsDeson, item.ICMSDESONDESCNF.ToInt16());
                if (nItem.Icms != null)
                    nIcms.Codigo = nItem.Icms.Codigo;
                nItem.Icms = nIcms;

                // NFeNFCe and NFCe use the NFe/NFCe PIS and COFINS calculations; every other model
                // goes through the Sat variants.
                if (modelo == ModelosDocumentoFiscal.NFeNFCe || modelo == ModelosDocumentoFiscal.NFCe)
                {
                    nPis = CalculadoraImpostos.CalcularPisNFeNFCe(infoPis, nItem.I11_vProd, nItem.I10_qCom);
                    nCofins = CalculadoraImpostos.CalcularCofinsNFeNFCe(infoCofins, nItem.I11_vProd, nItem.I10_qCom);
                }
                else
                {
                    nPis = CalculadoraImpostos.CalcularPisSat(infoPis, nItem.I11_vProd, nItem.I10_qCom);
                    nCofins = CalculadoraImpostos.CalcularCofinsSat(infoCofins, nItem.I11_vProd, nItem.I10_qCom);
                }

                if (nItem.Pis != null)
                    nPis.Codigo = nItem.Pis.Codigo;
                nItem.Pis = nPis;

                if (nItem.Cofins != null)
                    nCofins.Codigo = nItem.Cofins.Codigo;
                nItem.Cofins = nCofins;

                // The product information text varies with the note's environment.
                nItem.V01_infAdProd = srvProduto.ObterInformacaoProdutoNF(itemDetalhe.CODIGOPRODUTO, (TiposAmbiente)nfe.B24_tpAmb);

                nItens.Add(nItem);
            }

            Logger?.WriteInfo("Executou");
            return nItens;
        }
        /// <summary>
        /// Builds one payment per PAGAMENTOS row of the order with VALOR above 0 and no DATADELETE,
        /// in CODIGO order. It adds one "Fiado" entry when the order has a positive account total.
        /// Stored payments are reused by CodPagamento, and stored entries with no match are not
        /// returned.
        /// </summary>
        private List<NFePagamento> CriarPagamentosPedidoVenda(NFeInfo nfinfo, ModelosDocumentoFiscal modelo)
        {
            List<NFePagamento> nPagamentos = new List<NFePagamento>();
            NFePagamento nPagamento;

            short? codCredenciadoraCartao = null;
            SingleResponse<short?> resultCodigoCredenciadoraTEF;
            var srvPagamento = new Financeiro.PagamentoService(Logger, Db);
            var srvContaCorrente = new Financeiro.ContaCorrenteService(Db);
            var srvCredenciadoraCartao = new Financeiro.CredenciadoraCartaoService(Logger, Db);
            SingleResponse<Financeiro.DadosFiscaisCredenciadoraDto> responseCredenca;

            // ExigirInfoPagtoCartaoPix chooses between the two rule sets below for tpIntegra, and
            // makes the authorization number mandatory for PagamentoLoja payments.
            bool reformulacaoPagtoCartaoPix = srvConfiguracao.RetornarConfiguracao<bool>(CALVONO.Common.ParametrosEnum.ExigirInfoPagtoCartaoPix).Model;

            //Pagamentos
            foreach (PAGAMENTOS item in Db.PAGAMENTOS
                .Include("OPERADORACARTAO1")
                .Where(r => r.CODIGOPEDIDO == nfinfo.CodPedido && r.VALOR > 0 && r.DATADELETE == null)
                .OrderBy(r => r.CODIGO).ToList()
                )
            {
                // Reset for each row so a credenciadora found for one payment cannot carry over to
                // the next.
                codCredenciadoraCartao = null;

                nPagamento = nfinfo.Pagamentos.Where(r => r.CodPagamento == item.CODIGO).FirstOrDefault();
                if (nPagamento == null)
                {
                    nPagamento = new NFePagamento()
                    {
                        CodPagamento = item.CODIGO,
                        YA01b_indPag = 0,
                    };
                }

                // Optional fields are cleared before being refilled, so a reused payment does not
                // keep values from an earlier generation; vPag is VALOR at two decimals.
                nPagamento.YA02_tPag = (short)item.FORMASPAGAMENTO.CODIGOFISCAL;
                nPagamento.YA02a_xPag = null;
                nPagamento.YA04a_tpIntegra = null;
                nPagamento.YA06_tBand = null;
                nPagamento.YA05_CNPJ = null;
                nPagamento.YA03_vPag = item.VALOR.Truncar(2);

                if (modelo.VerificarNFeNFCe())
                {

                    // Payments with tPag 99 carry the payment method description, cut to 60
                    // characters with special characters treated.
                    if (nPagamento.YA02_tPag == 99)
                    {
                        nPagamento.YA02a_xPag = item.FORMASPAGAMENTO.DESCRICAO.Truncate(60).TratarCaracteresEspeciais();
                    }

                    // The three sources override in turn, the payment's own code winning: method
                    // 3, POS 5 and payment null yields 5, while a payment code of 7 would yield 7.
                    if (item.FORMASPAGAMENTO.CODIGOCREDENCIADORACARTAO != null)
                        codCredenciadoraCartao = item.FORMASPAGAMENTO.CODIGOCREDENCIADORACARTAO;

                    if (item.POS?.CODCREDENCIADORACARTAO != null)
                        codCredenciadoraCartao = item.POS.CODCREDENCIADORACARTAO;

                    if (item.CODIGOCREDENCIADORACARTAO != null)
                        codCredenciadoraCartao = item.CODIGOCREDENCIADORACARTAO;

                    // A NaoDefinido credenciadora counts as none, as does any credenciadora on a
                    // payment type that does not accept the card group.
                    int? codCredenciadoraInt = codCredenciadoraCartao == null ? (int?)null : (int)codCredenciadoraCartao;
                    if (codCredenciadoraInt == (int)CredenciadorasCartao.NaoDefinido)
                        codCredenciadoraCartao = null;

                    if (!nPagamento.YA02_tPag.VerificarMeioPagamentoAceitaGrupoCartao())
                        codCredenciadoraCartao = null;

                    bool entregaDomicilio = false;
                    // Home delivery means order NUMERO 0 with delivery type code 1; it keeps such
                    // payments from being marked PagamentoLoja below.
                    if (item.PEDIDOS?.NUMERO == 0 && item.PEDIDOS?.DELIVERY?.CODIGOTIPOENTREGA == 1)
                    {
                        entregaDomicilio = true;
                    }

                    // With the flag off, card or Pix types, or any payment with a credenciadora,
                    // are Integrado. The credenciadora falls back to the configured one except for
                    // tPag 17. A TEF transaction switches to PagamentoLoja outside home delivery
                    // and supplies its own credenciadora when one is returned.
                    if (!reformulacaoPagtoCartaoPix)
                    {
                        if (nPagamento.YA02_tPag.VerificarMeioPagamentoCartaoPix() || codCredenciadoraCartao.HasValue)
                        {
                            nPagamento.YA04a_tpIntegra = (short)TpIntegraPagamento.Integrado;
                            if (codCredenciadoraCartao == null && nPagamento.YA02_tPag != 17)
                                codCredenciadoraCartao = configNF.CodCredenciadoraCartao;

                            if (item.CODTEFTRANPAYGO != null)
                            {
                                if (!entregaDomicilio)
                                {
                                    nPagamento.YA04a_tpIntegra = (short)TpIntegraPagamento.PagamentoLoja;
                                }

                                resultCodigoCredenciadoraTEF = srvPagamento.SelecionarCodigoCredenciadoraTEF(item.CODTEFTRANPAYGO.Value);
                                if (!resultCodigoCredenciadoraTEF.Success)
                                    throw new ResponseException(resultCodigoCredenciadoraTEF);
                                if (resultCodigoCredenciadoraTEF.Model != null)
                                {
                                    codCredenciadoraCartao = (short)resultCodigoCredenciadoraTEF.Model;
                                }
                            }
                        }
                    }
                    else
                    {
                        // With the flag on, types needing an authorization number, or payments
                        // with a credenciadora, qualify. They are PagamentoLoja when not home
                        // delivery and the type needs an authorization number, otherwise
                        // Integrado. The TEF credenciadora still overrides without changing
                        // tpIntegra.
                        if (nPagamento.YA02_tPag.VerificarMeioPagamentoComNumeroAutorizacao() || codCredenciadoraCartao.HasValue)
                        {

                            if (!entregaDomicilio && nPagamento.YA02_tPag.VerificarMeioPagamentoComNumeroAutorizacao())
                            {
                                nPagamento.YA04a_tpIntegra = (short)TpIntegraPagamento.PagamentoLoja;
                            }
                            else
                            {
                                nPagamento.YA04a_tpIntegra = (short)TpIntegraPagamento.Integrado;
                            }

                            if (codCredenciadoraCartao == null && nPagamento.YA02_tPag != 17)
                                codCredenciadoraCartao = configNF.CodCredenciadoraCartao;

                            if (item.CODTEFTRANPAYGO != null)
                            {
                                resultCodigoCredenciadoraTEF = srvPagamento.SelecionarCodigoCredenciadoraTEF(item.CODTEFTRANPAYGO.Value);
                                if (!resultCodigoCredenciadoraTEF.Success)
                                    throw new ResponseException(resultCodigoCredenciadoraTEF);

                                if (resultCodigoCredenciadoraTEF.Model != null)
                                {
                                    codCredenciadoraCartao = (short)resultCodigoCredenciadoraTEF.Model;
                                }
                            }
                        }
                    }

                    // For NFe/NFCe models a payment flagged INTEGRADOAUTOMACAO Sim becomes
                    // PagamentoLoja outside home delivery, even when no rule above set tpIntegra,
                    // and then needs a credenciadora.
                    if (!entregaDomicilio && item.INTEGRADOAUTOMACAO == OpcoesSNNumero.Sim)
                    {
                        nPagamento.YA04a_tpIntegra = (short)TpIntegraPagamento.PagamentoLoja;
                    }
                }
                else if (modelo.VerificarSat())
                {
                    // For Sat only card or Pix types get integration data, always with the
                    // configured credenciadora.
                    if (nPagamento.YA02_tPag.VerificarMeioPagamentoCartaoPix())
                    {
                        nPagamento.YA04a_tpIntegra = (short)TpIntegraPagamento.Integrado;
                        codCredenciadoraCartao = configNF.CodCredenciadoraCartao;
                    }
                }

                // Every payment with tpIntegra set must end up with a credenciadora; otherwise the
                // whole note fails with this validation message.
                if (nPagamento.YA04a_tpIntegra != null)
                {
                    if (codCredenciadoraCartao == null)
                    {
                        throw new RuleValidationException($"Credenciadora do Cartão/Pix não informada. Verificar forma de pagamento ou configuração fiscal.");
                    }
                    responseCredenca = srvCredenciadoraCartao.SelecionarDadosFiscais(codCredenciadoraCartao.Value);
                    if (!responseCredenca.Success)
                        throw new ResponseException(responseCredenca);

                    // A CNPJ recorded on the TEF transaction replaces the credenciadora's own
                    // CNPJ.
                    if (item.CODTEFTRANPAYGO != null)
                    {
                        var resultCnpj = srvPagamento.SelecionarCnpjCredenciadoraTEF(item.CODTEFTRANPAYGO.Value);
                        if (!resultCnpj.Success)
                            throw new ResponseException(resultCnpj);

                        if (resultCnpj.Model != null)
                        {
                            responseCredenca.Model.Cnpj = resultCnpj.Model;
                        }
                    }

                    if (modelo.VerificarNFeNFCe())
                    {
                        // NFe/NFCe payments need a non-empty CNPJ, stored as digits only, and take
                        // the card brand from OPERADORACARTAO1 when present.
                        if (string.IsNullOrEmpty(responseCredenca.Model.Cnpj))
                        {
                            throw new RuleValidationException($"Credenciadora {codCredenciadoraCartao} está com CNPJ vazio.");
                        }

                        nPagamento.YA05_CNPJ = responseCredenca.Model.Cnpj.SelecionarDigitosNumericos();

                        if (item.OPERADORACARTAO1 != null)
                        {
                            nPagamento.YA06_tBand = (short)item.OPERADORACARTAO1.CODIGOFISCAL;
                        }

                        if (reformulacaoPagtoCartaoPix)
                        {
                            // Under the flag's rules a PagamentoLoja payment without
                            // NUMEROAUTORIZACAOCARTAO fails the note.
                            if (nPagamento.YA04a_tpIntegra == (short)TpIntegraPagamento.PagamentoLoja)
                            {
                                if (string.IsNullOrEmpty(item.NUMEROAUTORIZACAOCARTAO))
                                {
                                    throw new RuleValidationException($"Número de Autorização da Transação de Pagamento via Cartão e/ou Pix obrigatório.");
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(item.NUMEROAUTORIZACAOCARTAO))
                        {
                            // The authorization number is cleaned, cut to its first 20 characters
                            // by LadoEsquerdo and trimmed.
                            nPagamento.YA07_cAut = item.NUMEROAUTORIZACAOCARTAO.TratarCaracteresEspeciais().LadoEsquerdo(20).Trim();
                        }
                    }
                    else
                    {
                        // Other models take the credenciadora's fiscal code instead of CNPJ and
                        // brand.
                        nPagamento.WA05_cAdmCSat = responseCredenca.Model.CodigoFiscal;
                    }
                }

                nPagamentos.Add(nPagamento);
            }

            // The order's credit sales are added as one tPag 99 entry described as "Fiado",
            // reusing a stored entry that has tPag 99 and no CodPagamento.
            decimal totalFiado = srvContaCorrente.RetornarTotalFiadoPorPedido(nfinfo.CodPedido.Value);
            if (totalFiado > 0)
            {
                nPagamento = nfinfo.Pagamentos.Where(r => r.CodPagamento == null && r.YA02_tPag == 99).FirstOrDefault();
                if (nPagamento == null)
                {
                    nPagamento = new NFePagamento()
                    {
                        YA01b_indPag = 0,
                    };
                }
                nPagamento.YA02_tPag = 99;
                nPagamento.YA02a_xPag = "Fiado";
                nPagamento.YA03_vPag = totalFiado.ToDecimal();

                nPagamentos.Add(nPagamento);
            }


            Logger?.WriteInfo("Executou");

            return nPagamentos;
        }
        /// <summary>
        /// Clears the intermediary and stops when RegrasValidacaoNF says the presence indicator
        /// needs none. B25c_indIntermed is set, to 1, only when an intermediary is attached, and
        /// the early returns leave it unchanged.
        /// </summary>
        private void PreencherIntermediador(NFeInfo nfinfo, PEDIDOS pedido)
        {
            NFeInfoIntermediador info = null;

            if (!RegrasValidacaoNF.VerificarNecessidadeIndicativoIntermediador(nfinfo.B25b_indPres))
            {
                nfinfo.Intermediador = null;
                return;
            }

            // DeliveryHub orders take the intermediary from the provider: the CNPJ digits passed
            // through LadoEsquerdo(14, true) and MerchantId as the registration id; errors are
            // logged and rethrown.
            if (pedido.CODIGOPEDIDOORIGEM == (int)PedidoOrigens.DeliveryHub)
            {
                try
                {
                    var result = SrvCreator?.CriarDeliveryHubDataService().RetornaProvider(pedido.CODIGO);

                    if (!result.Success)
                        throw new ResponseException(result);
                    vmPedidoProvider provider = result.Model;

                    info = new NFeInfoIntermediador
                    {
                        YB02_CNPJ = provider.CNPJ.SelecionarApenasNumeros().LadoEsquerdo(14, true),
                        YB03_idCadIntTran = provider.MerchantId,
                    };
                }
                catch (Exception ex)
                {
                    Logger?.WriteException(ex);
                    throw ex;
                }
            }
            else
            {
                // Other orders read it from SelecionarDadosIntermediador; when none exists the
                // note has no intermediary.
                var result = srvNf.SelecionarDadosIntermediador(pedido.CODIGO);
                if (!result.Success)
                    throw new ResponseException(result);

                if (!result.Model.Existe)
                {
                    nfinfo.Intermediador = null;
                    return;
                }

                info = result.Model.Intermediador;
            }

            // Without a registration id no intermediary is attached, whichever source supplied the
            // data.
            if (string.IsNullOrEmpty(info?.YB03_idCadIntTran))
            {
                Logger?.WriteInfo($"Campo {nameof(info.YB03_idCadIntTran)} não definido.");
                nfinfo.Intermediador = null;
                return;
            }

            // The id is cleaned and passed through LadoEsquerdo(60, true), and the previous
            // intermediary's Codigo is kept so the stored row keeps its key.
            info.YB03_idCadIntTran = info.YB03_idCadIntTran.TratarCaracteresEspeciais().LadoEsquerdo(60, true);

            if (nfinfo.Intermediador != null)
                info.Codigo = nfinfo.Intermediador.Codigo;
            nfinfo.Intermediador = info;

            nfinfo.B25c_indIntermed = 1;

            Logger?.WriteInfo("Executou");
        }
        /// <summary>
        /// Builds the contributor text from the order. Order 123 with TOTALSERVICO 10, no delivery
        /// and an empty configured text gives "Pedido: 123 - Servico: " followed by 10 in the N
        /// format of the current culture. The configured complementary text has its line breaks
        /// replaced by "-" and its XML characters treated before being appended.
        /// </summary>
        private void PreencherDadosAdicionais(NFeInfo nfe, PEDIDOS pedido, ModelosDocumentoFiscal modelo)
        {
            string infoCompFisco = null;
            string infoCompContr = $"Pedido: {pedido.CODIGO}";

            if (pedido.TOTALSERVICO > 0)
            {
                infoCompContr += $" - Servico: {pedido.TOTALSERVICO:N}";
            }
            if (pedido.VALORENTREGA > 0)
            {
                infoCompContr += $" - Entrega: {pedido.VALORENTREGA:N}";
            }

            string infoComplementarSemAcento = configNF.InformacaoComplementarNF.RemoverQuebraLinha("-").TratarCaracteresEspeciaisXml();

            if (!string.IsNullOrEmpty(infoComplementarSemAcento))
            {
                infoCompContr += $" - {infoComplementarSemAcento}";
            }

            // When the environment is NaoDefinido or Homologacao and the model is NFe/NFCe, a
            // fixed fisco text is set and ConstantesNF.NFeInfoComplementar is prefixed; otherwise
            // the fisco field ends up null.
            switch ((TiposAmbiente)nfe.B24_tpAmb)
            {
                case TiposAmbiente.NaoDefinido:
                case TiposAmbiente.Homologacao:
                    if (modelo.VerificarNFeNFCe())
                    {
                        infoCompFisco = ConstantesNF.NFeInfoAdFisco;
                        infoCompContr = $"{ConstantesNF.NFeInfoComplementar} - {infoCompContr}";
                    }
                    break;
            }

            nfe.Z02_infAdFisco = infoCompFisco;
            // The contributor text is capped at 5000 characters.
            nfe.Z03_infCpl = infoCompContr.Truncate(5000);

            Logger?.WriteInfo("Executou");
        }
        #endregion
    }
}
