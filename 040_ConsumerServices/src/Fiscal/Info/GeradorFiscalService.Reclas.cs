/*
 * Builds the pair of reclassification notes for a stored PRODUTONFRECLAS record: an outgoing note
 * of the inputs consumed and an incoming note of the products sold with them, both drawn from the
 * record's period. GerarInfoNotasReclassificacao fetches the sold products and the input totals
 * for that period and resolves the series for the station. It then calls the two builders. Each
 * builder reuses the latest stored NFINFO of its type or starts a base note, then fills the
 * recipient, items, totals and payment in that order. The recipient is the issuer itself. Items
 * are priced at cost on the outgoing note and at sale price on the incoming one, and the single
 * payment has value zero. Every exception raised along the way ends as a failed SingleResponse.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels;
using Consumer.Services.Fiscal.Info.Modelos;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.EF.Patterns;
using CALVONO.Common.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using MelvoLix.Commom;

namespace Consumer.Services.Fiscal.Info
{
    public partial class GeradorFiscalService
    {
        /// <summary>
        /// Gerar as informacoes das NFsCe para emissao de NFCe/Sat
        /// </summary>
        /// <param name="param">Parametros de entrada</param>
        /// <param name="cfopSaida">CFOP da nota de Saida do Insumo</param>
        /// <param name="cfopEntrada">CFOP da nota de Entrada do Produto</param>
        /// <returns>Retorna objeto de resposta (de sucesso ou falha)</returns>
        public SingleResponse<NotasReclassificacaoResp> GerarInfoNotasReclassificacao(DadosNotaReclasParam param, short cfopSaida, short cfopEntrada)
        {
            SingleResponse<NotasReclassificacaoResp> response;
            ListResponse<VendaProdutoFicha> responseProdutoFicha;
            ListResponse<VendaProdutoFicha> responseInsumosFicha;

            NFeInfo nfSaidaInsumo;
            NFeInfo nfEntradaProduto;

            // Repository lookups here share the service's Db context with the other queries in
            // this class.
            EFRepository<PRODUTONFRECLAS> repProdutoNFReclas = new EFRepository<PRODUTONFRECLAS>(Db);

            try
            {
                // Find looks the record up by key; a missing record raises NullReferenceException,
                // which the catch below turns into a failed response carrying this message.
                var produtoNFReclas = repProdutoNFReclas.Find(param.CodigoProdutoNFReclas);

                if (produtoNFReclas == null)
                    throw new NullReferenceException($"Reclassificação {param.CodigoProdutoNFReclas} não encontrado.");

                // The record's INICIOEM and TERMINOEM bound the sales period from which the
                // product list, and through it the input totals, are drawn.
                var periodo = new Intervalo<DateTime>()
                {
                    Inicio = produtoNFReclas.INICIOEM,
                    Termino = produtoNFReclas.TERMINOEM
                };

                responseProdutoFicha = srvConsultaFiscal.ObterRelacaoProdutosFichaVendidos(periodo);
                if (!responseProdutoFicha.Success)
                    throw new ResponseException(responseProdutoFicha);

                // An empty product list stops here, so ObterRelacaoInsumosTotal is only called
                // with at least one sold product.
                if (responseProdutoFicha.Model.Count() == 0)
                    throw new RuleValidationException($"Não foram encontrados itens de 'venda de produtos com insumo' no período.");

                // Input totals are derived from the product list just returned rather than from
                // the period again, so both notes describe the same set of sales.
                responseInsumosFicha = srvConsultaFiscal.ObterRelacaoInsumosTotal(responseProdutoFicha.Model);
                if (!responseInsumosFicha.Success)
                    throw new ResponseException(responseInsumosFicha);

                if (responseInsumosFicha.Model.Count() == 0)
                    throw new RuleValidationException($"Não foram encontrados itens de 'insumos de produtos vendidos' no período.");


                // One series, chosen by station name, is passed to both notes, but only a newly
                // built note takes it; a note reloaded from NFINFO keeps its stored series.
                var resultSerie = srvSerie.RetornarSeriePorEstacao(param.NomeEstacao);
                if (!resultSerie.Success)
                    throw new ResponseException(resultSerie);
                var numSerie = resultSerie.Model;

                nfSaidaInsumo = CriarInfoReclasSaidaInsumo(param, numSerie, responseInsumosFicha.Model, cfopSaida);

                nfEntradaProduto = CriarInfoReclasEntradaProduto(param, numSerie, responseProdutoFicha.Model, cfopEntrada);

                if (nfSaidaInsumo.Itens.Count == 0)
                    throw new RuleValidationException($"A quantidade de itens de insumo na nota é igual a 0.");

                if (nfEntradaProduto.Itens.Count == 0)
                    throw new RuleValidationException($"A quantidade de produtos de entrada na nota é igual a 0.");

                // Both notes go back together in one response; nothing in this method writes them
                // to Db.
                response = new SingleResponse<NotasReclassificacaoResp>(new NotasReclassificacaoResp() { NotaSaidaInsumo = nfSaidaInsumo, NotaEntradaProduto = nfEntradaProduto });
            }
            catch (Exception exception)
            {
                // Every exception, validation and response failures included, becomes a failed
                // response built from the exception, so this method does not throw to its caller.
                response = new SingleResponse<NotasReclassificacaoResp>(exception);
            }

            return response;
        }
        /// <summary>
        /// Returns the NFINFO row with the highest CODIGO for this reclassification and note type,
        /// or null when none exists, in which case the builders below start a new note.
        /// </summary>
        public NFINFO RetornarInfoReclas(int CodProdutoNFReclas, NFTipos tiponf)
        {
            return Db.NFINFO.Where(r => r.CODPRODUTONFRECLAS == CodProdutoNFReclas && r.CODNFTIPO == (short)tiponf).OrderByDescending(r => r.CODIGO).FirstOrDefault();
        }
        /// <summary>
        /// Outgoing note of the inputs. A stored NFINFO is mapped back with CriarTudo and keeps its
        /// type, nature, series and tpNF, while a new note gets them here; every step after the
        /// branch runs on both paths and refreshes the note.
        /// </summary>
        private NFeInfo CriarInfoReclasSaidaInsumo(DadosNotaReclasParam param, short serie, IEnumerable<VendaProdutoFicha> insumosFicha, short cfop)
        {
            NFeInfo nfinfo;
            var tipo = NFTipos.ReclassificacaoSaida;

            var nfinfoDB = RetornarInfoReclas(param.CodigoProdutoNFReclas, tipo);

            if (nfinfoDB != null)
            {
                var response = NFMapeamentoExtentions.CriarTudo(nfinfoDB);
                // A failed mapping aborts the whole generation; the ResponseException reaches the
                // catch in GerarInfoNotasReclassificacao.
                if (!response.Success)
                    throw new ResponseException(response);

                nfinfo = response.Model;
            }
            else
            {
                nfinfo = CriarNFBase(param, ModelosDocumentoFiscal.NFeNFCe);
                nfinfo.CodNFTipo = (short)tipo;
                nfinfo.CodProdutoNFReclas = param.CodigoProdutoNFReclas;
                nfinfo.B04_natOp = "Saida Reclassificacao Produto";
                nfinfo.B07_serie = serie;
                // B11_tpNF is 1 here and 0 on the entry note; together with CodNFTipo and
                // B04_natOp it is what tells the two notes apart.
                nfinfo.B11_tpNF = 1;
            }

            // Set after the branch so reloaded notes get 3 as well, replacing the value
            // CriarNFBase gives new notes.
            nfinfo.B25_finNFe = 3;

            // AtualizarNF must come first: it sets B24_tpAmb, which the recipient name and the
            // product information depend on, and C21_CRT, which selects the ICMS data for the
            // items.
            AtualizarNF(nfinfo, param);

            PreencherDestinatarioReclas(nfinfo);
            nfinfo.Itens = CriarItensReclas(nfinfo, insumosFicha, cfop, PrecosProduto.Custo);
            // Totals are summed from the items, so this call has to follow CriarItensReclas.
            PreencherDadosTotalizacao(nfinfo);
            // The note's current Pagamentos list is read to reuse a stored entry before it is
            // replaced by the returned list.
            nfinfo.Pagamentos = CriarPagamentosReclas(nfinfo);

            return nfinfo;
        }
        /// <summary>
        /// Incoming note of the sold products: the same steps as the outgoing note, with the entry
        /// type, B11_tpNF 0 and items priced at PRECOVENDA instead of cost.
        /// </summary>
        private NFeInfo CriarInfoReclasEntradaProduto(DadosNotaReclasParam param, short serie, IEnumerable<VendaProdutoFicha> produtosFicha, short cfop)
        {
            NFeInfo nfinfo;
            var tipo = NFTipos.ReclassificacaoEntrada;

            var nfinfoDB = RetornarInfoReclas(param.CodigoProdutoNFReclas, tipo);

            if (nfinfoDB != null)
            {
                var response = NFMapeamentoExtentions.CriarTudo(nfinfoDB);
                if (!response.Success)
                    throw new ResponseException(response);
                nfinfo = response.Model;
            }
            else
            {
                nfinfo = CriarNFBase(param, ModelosDocumentoFiscal.NFeNFCe);
                nfinfo.CodNFTipo = (short)tipo;
                nfinfo.CodProdutoNFReclas = param.CodigoProdutoNFReclas;
                nfinfo.B04_natOp = "Entrada Reclassificacao Produto";
                nfinfo.B07_serie = serie;
                nfinfo.B11_tpNF = 0;
            }
            nfinfo.B25_finNFe = 3;

            AtualizarNF(nfinfo, param);

            PreencherDestinatarioReclas(nfinfo);
            nfinfo.Itens = CriarItensReclas(nfinfo, produtosFicha, cfop, PrecosProduto.Venda);
            PreencherDadosTotalizacao(nfinfo);
            nfinfo.Pagamentos = CriarPagamentosReclas(nfinfo);

            return nfinfo;
        }
        /// <summary>
        /// The recipient is the issuer itself. Its data from SelecionarDadosEmitente is copied onto
        /// the note's Destinatario, and an existing Destinatario object is overwritten field by
        /// field rather than replaced, so properties not set here survive.
        /// </summary>
        private void PreencherDestinatarioReclas(NFeInfo nfinfo)
        {
            var resultEmitente = srvNf.SelecionarDadosEmitente();
            if (!resultEmitente.Success)
                throw new ResponseException(resultEmitente);

            var emitente = resultEmitente.Model;
            if (nfinfo.Destinatario == null)
                nfinfo.Destinatario = new NFeInfoDestinatario();

            nfinfo.Destinatario.E02_CNPJ = emitente.CNPJ_C02;
            nfinfo.Destinatario.E04_xNome = emitente.xNome_C03;

            // When B24_tpAmb is 2 only the name is replaced by
            // ConstantesNF.NFeAmbienteHomologacao; CNPJ and address still come from the issuer.
            if (nfinfo.B24_tpAmb == 2)
                nfinfo.Destinatario.E04_xNome = ConstantesNF.NFeAmbienteHomologacao;

            nfinfo.Destinatario.E06_xLgr = emitente.xLgr_C06;
            nfinfo.Destinatario.E07_nro = emitente.nro_C07;
            nfinfo.Destinatario.E08_xCpl = emitente.xCpl_C08;
            nfinfo.Destinatario.E09_xBairro = emitente.xBairro_C09;
            nfinfo.Destinatario.E10_cMun = emitente.cMun_C10;
            nfinfo.Destinatario.E11_xMun = emitente.xMun_C11;
            nfinfo.Destinatario.E12_UF = emitente.UF_C12;
            nfinfo.Destinatario.E13_CEP = emitente.CEP_C13;
            nfinfo.Destinatario.E16_fone = emitente.fone_C16;
            // The IE indicator is fixed to the ICMS taxpayer constant and the email is cleared on
            // every call.
            nfinfo.Destinatario.E16a_indIEDest = ConstantesNF.IndIEDestinatario_ContribuinteICM;
            nfinfo.Destinatario.E17_IE = emitente.IE_C17;
            nfinfo.Destinatario.E19_email = null;
        }
        /// <summary>
        /// Builds one item per list entry, numbered from 1 in enumeration order. The returned list
        /// replaces the note's items outright, so a reloaded note keeps none of its previous item
        /// or tax records.
        /// </summary>
        private List<NFeItem> CriarItensReclas(NFeInfo nfe, IEnumerable<VendaProdutoFicha> produtosFicha, short cfop, PrecosProduto preco)
        {
            List<NFeItem> nItens = new List<NFeItem>();

            EFRepository<PRODUTODETALHE> repProdutoDetalhe = new EFRepository<PRODUTODETALHE>(Db);
            PRODUTODETALHE itemDetalhe;

            short numItem = 0;

            decimal valorTotal;
            decimal valorTransparencia;
            NFeItem nItem;

            // Tax data is fetched once per note, chosen by the note's CRT, and applied to every
            // item regardless of product.
            InfoIcms infoIcms = srvTributo.SelecionarInfoIcmsReclassificacao(nfe.C21_CRT);
            InfoPis infoPis = srvTributo.SelecionarInfoPisReclassificacao();
            InfoCofins infoCofins = srvTributo.SelecionarInfoCofinsReclassificacao();

            NFeItemIcms nIcms;
            NFeItemPis nPis;
            NFeItemCofins nCofins;

            foreach (VendaProdutoFicha produto in produtosFicha)
            {
                numItem++;
                // Detail rows are loaded by key one at a time; the product reached through
                // PRODUTOS supplies the transparency rate.
                itemDetalhe = repProdutoDetalhe.Find(produto.CodigoProdutoDetalhe);

                var precoUnit = 0m;
                // Cost price is nullable and counts as 0 when missing; sale price is used as
                // stored.
                if (preco == PrecosProduto.Custo)
                {
                    precoUnit = itemDetalhe.PRECOCUSTO ?? 0;
                }
                else
                {
                    precoUnit = itemDetalhe.PRECOVENDA;
                }

                // Item total is unit price times quantity, reduced to two decimals by Truncar(2).
                valorTotal = (precoUnit * produto.Quantidade).Truncar(2);

                // Transparency value is the total times ALIQUOTATRANSPARENCIA over 100, with a
                // missing rate counting as 0; a total of 9.99 at rate 13.45 gives 1.343655, kept
                // as 1.34. A zero result is stored as null below.
                valorTransparencia = (valorTotal * itemDetalhe.PRODUTOS.ALIQUOTATRANSPARENCIA.GetValueOrDefault() / 100).Truncar(2);

                nItem = new NFeItem()
                {
                    CodPrdutoDetalhe = itemDetalhe.CODIGO,
                    H02_nItem = numItem,
                    I02_cProd = itemDetalhe.CODIGO.ToString()
                };

                nItem.I08_CFOP = cfop;
                nItem.I10_qCom = produto.Quantidade;
                nItem.I10a_vUnCom = precoUnit;
                nItem.I11_vProd = valorTotal;

                // Taxable quantity and unit value mirror the commercial ones, and discount and
                // other charges are left empty.
                nItem.I14_qTrib = nItem.I10_qCom;
                nItem.I14a_vUnTrib = nItem.I10a_vUnCom;
                nItem.I17_vDesc = null;
                nItem.I17a_vOutro = null;
                nItem.I17b_indTot = 1;
                nItem.M02_vTotTrib = valorTransparencia.RetornarNuloSe(0);

                // ICMS, PIS and COFINS are computed on the item total; ICMS receives 0 as its last
                // argument, where sale items pass their own ICMSDESONDESCNF value.
                nIcms = CalculadoraImpostos.CalcularIcms(infoIcms, nItem.I11_vProd, configNF.FormaCalcIcmsDeson, 0);
                nItem.Icms = nIcms;

                nPis = CalculadoraImpostos.CalcularPisNFeNFCe(infoPis, nItem.I11_vProd, nItem.I10_qCom);
                nItem.Pis = nPis;

                nCofins = CalculadoraImpostos.CalcularCofinsNFeNFCe(infoCofins, nItem.I11_vProd, nItem.I10_qCom);
                nItem.Cofins = nCofins;

                // The product information text depends on the environment that AtualizarNF set on
                // the note.
                nItem.V01_infAdProd = srvProduto.ObterInformacaoProdutoNF(itemDetalhe.CODIGOPRODUTO, (TiposAmbiente)nfe.B24_tpAmb);

                nItens.Add(nItem);
            }

            return nItens;
        }
        /// <summary>
        /// Returns a single payment of tPag 90 with value 0. A stored payment with tPag 90 is
        /// reused so its identity is kept; other stored payments do not appear in the returned
        /// list.
        /// </summary>
        private List<NFePagamento> CriarPagamentosReclas(NFeInfo nfinfo)
        {
            List<NFePagamento> nPagamentos = new List<NFePagamento>();

            NFePagamento nPagamento;
            nPagamento = nfinfo.Pagamentos.Where(r => r.YA02_tPag == 90).FirstOrDefault();
            if (nPagamento == null)
            {
                nPagamento = new NFePagamento()
                {
                    YA01b_indPag = 0,
                    YA02_tPag = 90,
                };
            }
            nPagamento.YA03_vPag = 0;

            nPagamentos.Add(nPagamento);

            return nPagamentos;
        }
    }
}
