/*
 * Decides which items of an order go into a fiscal note, and checks that the order's payment count
 * fits the limit of the configured fiscal document. SelecionarGrupamentoItens groups each root
 * item with its qualifying children and flags which ones emit.
 * SelecionarProdutosNotaFiscalValidacao turns the flagged items into distinct products. Both
 * payment validators read the fiscal config through srvConfigNfce, which only Inicializar assigns.
 * They both use ContarPagamentos, which counts a positive fiado balance as one extra payment.
 * Errors are returned as failed responses rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Core.Json;
using Consumer.Services.Config;
using Consumer.Services.Fiscal;
using Consumer.Services.Impressao;
using Consumer.Services.Repositories;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Auth;
using Consumer.ServiceAbstractions.Services.Fiscal;
using Consumer.ServiceAbstractions.Services.Fiscal.NFComumModels;
using Consumer.Services.Estoque;
using Consumer.Services.Financeiro;
using Consumer.Utils.Extensions;
using CALVONO.Common.Fiscal;
using CALVONO.Consumer.Data.DbClient;
using CALVONO.Consumer.Data.Entities;
using Consumer.Providers.Application;
using CALVONO.Consumer.Data.Context;

namespace Consumer.Services.Pedido
{
    public class PedidoComumService : ServiceContext
    {
        public PedidoComumService() { }

        public PedidoComumService(ILogger logger, string connectionString) : base(logger, connectionString) { }

        public PedidoComumService(ILogger logger, ConsumerContext context) : base(logger, context) { }

        /// <summary>
        /// Fiscal config service built from the same Logger and Db in Inicializar. It stays null
        /// until then, so both payment validators depend on Inicializar having run.
        /// </summary>
        private ConfigNFCeService srvConfigNfce;
        
        public override void Inicializar()
        {            
            srvConfigNfce = new ConfigNFCeService(Logger, Db);
        }

        /// <summary>
        /// Seleciona os itens não adicionais de um determinado item do item pedido do parâmetro.
        /// </summary>
        private List<ITENSPEDIDO> SelecionarItensNaoComplementoInterno(ITENSPEDIDO item)
        {
            // A child qualifies only when it is not deleted, has a quantity above zero, has a unit
            // or total value above zero, and its product type code is not 3. For example, a child
            // with quantity 1 but unit and total both 0 is left out.
            return item.ITENSPEDIDOFILHOS
                .Where(i => i.DATADELETE == null &&
                    ((i.VALORUNITARIO > 0 || i.VALORTOTAL > 0) && i.QUANTIDADE > 0) && // Apenas itens com valor/qtd > 0
                    i.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO != 3 // Sem adicionais
                ).ToList();
        }

        /// <summary>
        /// Seleciona os itens do pedido com seus filhos que devem ser adicionados na NF.
        /// </summary>
        public List<GrupoItemPedidoViewModel> SelecionarGrupamentoItens(int codigoPedido)
        {
            // Only root items (CODIGOPAI null) that are not deleted. A root item with no product
            // code must have one of the listed type codes.
            var itens = Db.ITENSPEDIDO.Where(item => item.CODIGOPEDIDO == codigoPedido
			&& item.CODIGOPAI == null && item.DATADELETE == null
				&& (
                    item.CODIGOPRODUTO != null ||
                    item.CODIGOITEMPEDIDOTIPO == (int)CALVONO.Common.Pdv.TipoItensPedido.PRODUTO_NORMAL ||                    
                    item.CODIGOITEMPEDIDOTIPO == (int)CALVONO.Common.Pdv.TipoItensPedido.AREA ||
                    item.CODIGOITEMPEDIDOTIPO == (int)CALVONO.Common.Pdv.TipoItensPedido.CONSUMO ||
                    item.CODIGOITEMPEDIDOTIPO == (int)CALVONO.Common.Pdv.TipoItensPedido.POR_REFEICAO ||
                    item.CODIGOITEMPEDIDOTIPO == (int)CALVONO.Common.Pdv.TipoItensPedido.OUTROS ||
                    item.CODIGOITEMPEDIDOTIPO == (int)CALVONO.Common.Pdv.TipoItensPedido.FIGURINHA_JOGO ||
                    item.CODIGOITEMPEDIDOTIPO == (int)CALVONO.Common.Pdv.TipoItensPedido.FIGURINHA_GELADEIRA
                )
            ).OrderBy(item => item.CODIGO).ToList();
            
            var lstGrupoItensRetorno = new List<GrupoItemPedidoViewModel>();
            // Both are reassigned on each pass of the loop, so every group gets its own parent
            // element and child list.
            ElementoItemPedidoViewModel itemPai = null;
            List<ElementoItemPedidoViewModel> itensFilhos = null;
            
            foreach (var item in itens)
            {
                itemPai = new ElementoItemPedidoViewModel()
                {
                    CodigoItemPedido = item.CODIGO,
                    ConsideraFilhos = true,
                    EmiteNotaFiscal = false
                };

                // A product code takes priority over the type code: such an item emits on its own
                // and its children are ignored.
                if (item.CODIGOPRODUTO != null)
                {
                    itemPai.ConsideraFilhos = false;
                    itemPai.EmiteNotaFiscal = true;
                }
                else
                {
                    // Without a product code, PRODUTO_NORMAL, AREA and CONSUMO emit and keep their
                    // children, and FIGURINHA_JOGO emits alone. POR_REFEICAO, OUTROS and
                    // FIGURINHA_GELADEIRA keep the defaults, so the parent does not emit and only
                    // its children can.
                    if(item.CODIGOITEMPEDIDOTIPO == (int)CALVONO.Common.Pdv.TipoItensPedido.PRODUTO_NORMAL)
                    {
                        itemPai.EmiteNotaFiscal = true;
                    }
                    else if (item.CODIGOITEMPEDIDOTIPO == (int)CALVONO.Common.Pdv.TipoItensPedido.AREA)
                    {
                        itemPai.EmiteNotaFiscal = true;
                    }
                    else if (item.CODIGOITEMPEDIDOTIPO == (int)CALVONO.Common.Pdv.TipoItensPedido.CONSUMO)
                    {
                        itemPai.EmiteNotaFiscal = true;
                    }
                    else if (item.CODIGOITEMPEDIDOTIPO == (int)CALVONO.Common.Pdv.TipoItensPedido.FIGURINHA_JOGO)
                    {
                        itemPai.ConsideraFilhos = false;
                        itemPai.EmiteNotaFiscal = true;
                    }          
                }                

                // This check runs after the type rules, so an item with quantity 0 or a zero total
                // including complements never emits, whatever its type. Its children are still
                // collected when ConsideraFilhos is set.
                if (itemPai.EmiteNotaFiscal && (item.QUANTIDADE == 0 || item.ValorTotalComComplementos == 0))
                {
                    itemPai.EmiteNotaFiscal = false;
                }

                itensFilhos = new List<ElementoItemPedidoViewModel>();

                // Collected children are always flagged to emit and are never expanded further, so
                // the grouping is two levels deep.
                if (itemPai.ConsideraFilhos)
                {
                    //Não precisa de lógica de filhos de adicional!!
                    var itensFilhosSelecionados = SelecionarItensNaoComplementoInterno(item);
                    foreach (var itemFilhoSelecionado in itensFilhosSelecionados)
                    {                        
                        var itemFilhoTemp = new ElementoItemPedidoViewModel()
                        {
                            CodigoItemPedido = itemFilhoSelecionado.CODIGO,
                            EmiteNotaFiscal = true,
                            ConsideraFilhos = false
                        };

                        itensFilhos.Add(itemFilhoTemp);
                    }
                }

                // Every root item yields one group, even when neither it nor any of its children
                // emits.
                lstGrupoItensRetorno.Add(new GrupoItemPedidoViewModel(itemPai, itensFilhos));
            }

            return lstGrupoItensRetorno;
        }


        /// <summary>
        /// Returns the distinct products behind every element and child that
        /// SelecionarGrupamentoItens flagged to emit. An order with nothing flagged gives an empty
        /// list.
        /// </summary>
        public List<PRODUTOS> SelecionarProdutosNotaFiscalValidacao(int codigoPedido)
        {
            var listaitensped = new List<int>();
            var itens = SelecionarGrupamentoItens(codigoPedido);

            foreach (var item in itens)
            {
                if (item.Elemento.EmiteNotaFiscal)
                {
                    listaitensped.Add(item.Elemento.CodigoItemPedido);
                }

                foreach (var filho in item.Filhos)
                {
                    if (filho.EmiteNotaFiscal)
                    {
                        listaitensped.Add(filho.CodigoItemPedido);
                    }
                }
            }

            // An item with a product detail resolves to that detail's product, otherwise to its
            // own product. Distinct collapses the same product appearing on several items.
            return Db.ITENSPEDIDO.Where(r => listaitensped.Contains(r.CODIGO))
                .Select(r => r.CODIGOPRODUTODETALHE != null ? r.PRODUTODETALHE.PRODUTOS : r.PRODUTOS)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Checks the payment count against a strict limit: a count equal to the limit passes and
        /// one above it fails. Any exception becomes a failed response.
        /// </summary>
        public ExecutionResponse ValidarPagamentoFiscal(int codigoPedido)
        {
            try
            {
                string mensagem = null;

                var modelConfigNfce = srvConfigNfce.ObterConfigNFCe();
                // With fiscal inactive, no limit applies and the order passes before any payment
                // is counted.
                if (!modelConfigNfce.Ativo)
                {
                    return new ExecutionResponse(true, "Fiscal inativo.");
                }

                var response = ContarPagamentos(codigoPedido);
                if (!response.Success)
                {
                    throw new ResponseException(response);
                }

                int qdtPagamento = response.Model;

                // When the SAT test does not fire, the else branch still applies the NFC-e/NF-e
                // limit, including to a SAT model that is under its own limit.
                if (FiscalExtensions.VerificarSat(modelConfigNfce.ModeloDocumentoFiscal) && qdtPagamento > ConstantesFiscal.NumeroPagamentosSat)
                {
                    mensagem = string.Format("Por limitação do SAT (SEFAZ), o número de pagamentos ({0}) excede o limite permitido ({1}).", qdtPagamento, ConstantesFiscal.NumeroPagamentosSat);
                }
                else if (qdtPagamento > ConstantesFiscal.NumeroPagamentosNfceNfe)
                {
                    mensagem = string.Format("Por limitação da NFC-e/NF-e, o número de pagamentos ({0}) excede o limite permitido ({1}).", qdtPagamento, ConstantesFiscal.NumeroPagamentosNfceNfe);
                }

                if(mensagem != null)
                {
                    return new ExecutionResponse(false, mensagem);
                }

                return new ExecutionResponse(true, "Pagamento validado com sucesso.");
            }
            catch (Exception e)
            {
                return new ExecutionResponse(e, "");
            }
        }

        /// <summary>
        /// Counts the order's payments and adds one when its fiado total is above zero. For
        /// example, three payments plus a fiado balance of 10.00 give 4. A failed payment query is
        /// returned as a failed response.
        /// </summary>
        private SingleResponse<int> ContarPagamentos(int codigoPedido)
        {
            var pagamentoService = new PagamentoService(Logger, Db);
            var contaCorrenteService = new ContaCorrenteService(Db);

            try
            {
                var response = pagamentoService.SelecionarPagamentosPedido(codigoPedido);

                if (!response.Success)
                {
                    throw new ResponseException(response);
                }

                int qdt = response.Model.Count();
                if (contaCorrenteService.RetornarTotalFiadoPorPedido(codigoPedido) > 0)
                {
                    qdt++;
                }

                return new SingleResponse<int>(qdt);
            }
            catch (Exception e)
            {
                return new SingleResponse<int>(e, "");
            }
        }

        /// <summary>
        /// Variant for payments still being entered, where reaching the limit already fails. With a
        /// limit of L, L payments are rejected here but accepted by ValidarPagamentoFiscal.
        /// </summary>
        public ExecutionResponse ValidarPagamentoFiscalEmAndamento(int codigoPedido)
        {
            // Appended only to failure messages.
            string mensagemAdicional = "\n\n" + Resources.Services.PagamentoServiceRes.SeNecessarioAdicionarMaisPagamentos;
            try
            {
                var modelConfigNfce = srvConfigNfce.ObterConfigNFCe();
                if (!modelConfigNfce.Ativo)
                {
                    return new ExecutionResponse(true, "Fiscal inativo.");
                }

                var response = ContarPagamentos(codigoPedido);
                if (!response.Success)
                {
                    throw new ResponseException(response);
                }

                string mensagem = null;
                int qdtPagamento = response.Model;

                // The flags are tested in order and the first match picks the limit. A config with
                // none of the four set always passes.
                if (modelConfigNfce.IsCFeSAT && qdtPagamento >= ConstantesFiscal.NumeroPagamentosSat)
                {
                    mensagem = "Por limitação do SAT (SEFAZ - SP)" + string.Format(Resources.Services.PedidoServiceRes.NumeroPagamentoIgualSuperior, qdtPagamento, ConstantesFiscal.NumeroPagamentosSat);
                }
                else if (modelConfigNfce.IsMFeSAT && qdtPagamento >= ConstantesFiscal.NumeroPagamentosSat)
                {
                    mensagem = "Por limitação do SAT (SEFAZ - CE)" + string.Format(Resources.Services.PedidoServiceRes.NumeroPagamentoIgualSuperior, qdtPagamento, ConstantesFiscal.NumeroPagamentosSat);
                }
                else if (modelConfigNfce.IsNFCe && qdtPagamento >= ConstantesFiscal.NumeroPagamentosNfceNfe)
                {
                    mensagem = "Por limitação da NFC-e" + string.Format(Resources.Services.PedidoServiceRes.NumeroPagamentoIgualSuperior, qdtPagamento, ConstantesFiscal.NumeroPagamentosNfceNfe);
                }
                else if (modelConfigNfce.IsNFe && qdtPagamento >= ConstantesFiscal.NumeroPagamentosNfceNfe)
                {
                    mensagem = "Por limitação da NF-e" + string.Format(Resources.Services.PedidoServiceRes.NumeroPagamentoIgualSuperior, qdtPagamento, ConstantesFiscal.NumeroPagamentosNfceNfe);
                }

                if (mensagem == null)
                {
                    return new ExecutionResponse(true, "Validação realizada com sucesso.");
                }

                mensagem += mensagemAdicional;
                return new ExecutionResponse(false, mensagem);

            }
            catch (Exception e)
            {
                return new ExecutionResponse(e, "");
            }
        }
    }
}
