/*
 * Validates order items and manages their payment and origin links. Each public method wraps its
 * work in try/catch: a ResponseException returns its own Response, and any other exception is
 * logged and turned into an error response. ValidarEstrutura and ValidarItens both collect
 * messages through ValidarEstruturaInternal, which walks the principal item, its children and each
 * one's complements. The payment and origin methods load ITENSPEDIDO rows with Find, change one
 * column and pass the row to Modify. ValidarItemPassivelCopia walks the same tree through
 * ValidarCopiaItemInternal, passing each item's parent along, and stops at the first rule that
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.Common.Misc;
using Consumer.CommonObjects;
using Consumer.Services.Extensoes;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.Services.Infra;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using Consumer.CommonObjects.Responses;
using PedidoModels = Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;

namespace Consumer.Services.V20.Pedidos
{
    /// <summary>
    /// Serviços da entidade ITENSPEDIDO (Item do Pedido)
    /// </summary>
    public partial class ItemPedidoService : ServiceUnit, IItemPedidoService
    {
        #region Metodos Publicos
        /// <summary>
        /// Valida estrutura do item
        /// </summary>
        /// <param name="estrutura">Estrutura do item principal e complementos/item filho</param>
        /// <param name="param">Parâmetro para definição de quais validações efetuar</param>
        public IExecutionResponse ValidarEstrutura(ItemEstruturaModel estrutura, ValidacaoEstruturaParam param)
        {
            // Every path through the try/catch below assigns this before the single return.
            IExecutionResponse response;
            try
            {
                // An empty list gives a plain success; otherwise the response fails and carries
                // every collected message in ErrorMessages.
                List<string> listErrors = ValidarEstruturaInternal(estrutura, param);
                if (listErrors.Count == 0)
                    response = new ExecutionResponse();
                else
                    response = new ExecutionResponse(false, "Existem validações") { ErrorMessages = listErrors };
            }
            catch (ResponseException e)
            {
                // This clause comes before the general one, so a ResponseException keeps its
                // prebuilt response instead of being wrapped as a generic error.
                Logger?.WriteResponse(e.Response);
                response = e.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                response = new ExecutionResponse(e);
            }
            return response;
        }

        /// <summary>
        /// Validações de todos os itens de um pedido
        /// </summary>
        /// <param name="codPedido">Codigo do pedido</param>
        public IExecutionResponse ValidarItens(int codPedido)
        {
            IExecutionResponse response;
            // Errors from every principal item build up in this one list, so one call reports all
            // the problems in the order at once.
            var listErrors = new List<string>();
            try
            {
                // itens principais; nao pega os itens filhos
                IEnumerable<int> listCodItens = Options.Unit.PedidoItem.ListarEstruturaCodigoPrincipalPedido(codPedido);
                // With no principal items the loop below does nothing, so this message is the only
                // entry in the list.
                if (listCodItens.Count() == 0)
                    listErrors.Add("Pedido não possui itens.");

                // ValidarTotal makes ValidarEstruturaInternal also report items whose ValorTotal
                // is still null.
                var param = new ValidacaoEstruturaParam { ValidarTotal = true };
                foreach (var codItem in listCodItens)
                {
                    // Only principal codes are listed, so each child item reaches validation
                    // through the structure built here.
                    var item = CriarItemEstruturaModelInternal(codItem, false, true);
                    List<string> listErrorsItem = ValidarEstruturaInternal(item, param);
                    listErrors.AddRange(listErrorsItem);
                }
                // The accumulated messages from all items become the single response for the
                // order.
                response = listErrors.CriarResponse();
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                response = e.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                response = new ExecutionResponse(e);
            }
            return response;
        }

        /// <summary>
        /// Realiza remoção do pagamento para os itens aplicados do pagamento.
        /// </summary>
        public IExecutionResponse RemoverPagamento(int codPagamento)
        {
            IExecutionResponse response;
            try
            {
                // Each item linked to the payment is reloaded and has CODIGOPAGAMENTO cleared. If
                // no item matches, nothing is modified and the call still succeeds.
                foreach (int codItem in Options.Unit.PedidoItem.ListarCodigoPorPagamento(codPagamento, true))
                {
                    var item = Options.Unit.PedidoItem.Find(codItem);
                    item.CODIGOPAGAMENTO = null;
                    Options.Unit.PedidoItem.Modify(item);
                }
                response = new ExecutionResponse();
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                response = e.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                response = new SingleResponse<PedidoModels.PedidoDto>(e);
            }
            return response;
        }

        /// <summary>
        /// Altera a atribuição do pagamento no item do pedido.
        /// </summary>
        public IExecutionResponse TransferirPagamento(TransferenciaPagamentoParam param)
        {
            IExecutionResponse response;
            try
            {
                // The source item's payment is cleared whatever it held, and then the new item
                // takes param.CodigoPagamento. The two rows are changed in that order, each with
                // its own Modify.
                ITENSPEDIDO item = Options.Unit.PedidoItem.Find(param.CodigoItem);
                item.CODIGOPAGAMENTO = null;
                Options.Unit.PedidoItem.Modify(item);

                item = Options.Unit.PedidoItem.Find(param.CodigoNovoItem);
                item.CODIGOPAGAMENTO = param.CodigoPagamento;
                Options.Unit.PedidoItem.Modify(item);
                response = new ExecutionResponse();
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                response = e.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                response = new SingleResponse<PedidoModels.PedidoDto>(e);
            }
            return response;
        }

        /// <summary>
        /// Atribui item de origem (caso seja cópia ou parcial, informa qual é o item original)
        /// </summary>
        public IExecutionResponse AtribuirItemOrigem(int codPedidoItem, int codItemOrigem)
        {
            IExecutionResponse response;
            try
            {
                ITENSPEDIDO item = Options.Unit.PedidoItem.Find(codPedidoItem);
                // Any previous origin on the item is overwritten by the new value.
                item.CODIGOITEMORIGEM = codItemOrigem;
                Options.Unit.PedidoItem.Modify(item);
                response = new ExecutionResponse();
            }
            catch (ResponseException e)
            {
                Logger?.WriteResponse(e.Response);
                response = e.Response;
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                response = new SingleResponse<PedidoModels.PedidoDto>(e);
            }
            return response;
        }

        /// <summary>
        /// Verifica se o item está atribuído a um pagamento de caixa fechado.
        /// </summary>
        public SingleResponse<bool> VerificarItemComPagamentoCaixaFechado(int codPedidoItem)
        {
            // This stays false unless each step below finds a payment, a cashier code and a
            // closing date.
            bool existeCaixaFechado = false;
            var srvPagto = SrvFactory?.CriarPagamentoService();
            try
            {
                ITENSPEDIDO itemPedido = this.SelecionarValidacaoInternal(codPedidoItem);
                // When this check fails, the code reads CODIGOPAGAMENTO.Value next, so a failed
                // check is taken to mean a payment is attached.
                if (!PedidoItemValidacao.VerificarPagamento(itemPedido).Success)
                {
                    var pagamento = srvPagto.Selecionar(itemPedido.CODIGOPAGAMENTO.Value);
                    // A payment with no CodigoCaixa, or one that could not be selected, leaves the
                    // result false.
                    if (pagamento.Success && pagamento.Model.CodigoCaixa != null)
                    {
                        var selOptCaixa = new EFSelectOptions<CAIXA>();
                        CAIXA caixa = Options.Unit.Caixa.Find(pagamento.Model.CodigoCaixa.ToInt32(), selOptCaixa);
                        // A cashier counts as closed only when DATAFECHAMENTO has a value.
                        if (caixa.DATAFECHAMENTO.HasValue)
                            existeCaixaFechado = true;
                    }
                }
                return new SingleResponse<bool>(existeCaixaFechado);
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new SingleResponse<bool>(e);
            }
        }

        /// <summary>
        /// Retorna se existe itens com valor total nulo no pedido.
        /// </summary>
        public SingleResponse<bool?> VerificarItensNaoCalculados(int codPedido)
        {
            try
            {
                // The repository result is returned as it is, including a null value.
                return new SingleResponse<bool?>(Options.Unit.PedidoItem.VerificarItensTotalNulo(codPedido));
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new SingleResponse<bool?>(e);
            }
        }

        /// <summary>
        /// Verifica se o item do pedido, seus complementos e itens filhos podem ser copiados
        /// </summary>
        public SingleResponse<bool> ValidarItemPassivelCopia(int codPedidoItem, ValidacaoItemCopiaParam param)
        {
            try
            {
                var estruturaItem = SelecionarItemPedidoEstruturaInternal(codPedidoItem);
                // At first only Plataforma is set, so the principal item is checked with no parent
                // product detail.
                var paramInterno = new ValidacaoItemCopiaInternaParam { Plataforma = param.Plataforma };
                // The first non-null message throws RuleValidationException, which skips every
                // later check and reaches the catch below.
                string messageError = ValidarCopiaItemInternal(estruturaItem.Principal.Item, paramInterno);
                if (messageError != null)
                    throw new RuleValidationException(messageError);

                foreach (var complemento in estruturaItem.Principal.Complementos)
                {
                    // Complements of the principal item take the principal as their parent, so
                    // combo checks look up options under the principal's product detail.
                    paramInterno.CodigoItemPai = estruturaItem.Principal.Item.Codigo;
                    paramInterno.CodigoProdutoDetalhePai = estruturaItem.Principal.Item.CodigoProdutoDetalhe;
                    messageError = ValidarCopiaItemInternal(complemento.Content, paramInterno);
                    if (messageError != null)
                        throw new RuleValidationException(messageError);
                }

                foreach (var itemFilho in estruturaItem.Filhos)
                {
                    // Child items also take the principal as their parent. This overwrites any
                    // values left in paramInterno by an earlier child's complements.
                    paramInterno.CodigoItemPai = estruturaItem.Principal.Item.Codigo;
                    paramInterno.CodigoProdutoDetalhePai = estruturaItem.Principal.Item.CodigoProdutoDetalhe;
                    messageError = ValidarCopiaItemInternal(itemFilho.Content.Item, paramInterno);
                    if (messageError != null)
                        throw new RuleValidationException(messageError);

                    foreach (var complemento in itemFilho.Content.Complementos)
                    {
                        // A child's complements take that child as their parent, not the
                        // principal.
                        paramInterno.CodigoItemPai = itemFilho.Content.Item.Codigo;
                        paramInterno.CodigoProdutoDetalhePai = itemFilho.Content.Item.CodigoProdutoDetalhe;
                        messageError = ValidarCopiaItemInternal(complemento.Content, paramInterno);
                        if (messageError != null)
                            throw new RuleValidationException(messageError);
                    }
                }
                return new SingleResponse<bool>(true);
            }
            catch (RuleValidationException e)
            {
                // A rule failure is logged as an alert, not an exception. The response carries the
                // first failing reason after a fixed prefix, for example "...Erro: Produto pausado
                // (X)".
                Logger?.WriteAlert(e.Message);
                return new SingleResponse<bool>(true, "Não será possível realizar a cópia do item. Erro: " + e.Message, false);
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                return new SingleResponse<bool>(e);
            }
        }

        #endregion

        #region Funcoes Internas

        /// <summary>
        /// Valida o item principal, os filhos e os complementos de cada um. Com ValidarTotal, um item
        /// sem valor total calculado também é apontado.
        /// </summary>
        private List<string> ValidarEstruturaInternal(ItemEstruturaModel estrutura, ValidacaoEstruturaParam param)
        {
            var listErrors = new List<string>();
            // The principal group is always checked. Filhos and each group's Complementos are
            // skipped when null.
            var grupos = new List<ItemGrupoModel> { estrutura.Principal };
            if (estrutura.Filhos != null)
                grupos.AddRange(estrutura.Filhos.Select(r => r.Content));

            foreach (var grupo in grupos)
            {
                var itens = new List<ItemModel> { grupo.Item };
                if (grupo.Complementos != null)
                    itens.AddRange(grupo.Complementos.Select(r => r.Content));

                foreach (var item in itens)
                {
                    // Each message from Validate(true) is prefixed with the product name, for
                    // example "Pizza: <message>".
                    foreach (var validacao in item.Validate(true))
                        listErrors.Add($"{item.NomeProduto}: {validacao}");

                    // With ValidarTotal set, an item with ValorTotal null adds "Pizza: valor total
                    // não calculado" next to any Validate messages.
                    if (param.ValidarTotal && item.ValorTotal == null)
                        listErrors.Add($"{item.NomeProduto}: valor total não calculado");
                }
            }

            return listErrors;
        }

        /// <summary>
        /// Valides a possibilidade de cópia do item do cardápio.
        /// </summary>
        private string ValidarCopiaItemInternal(ItemValorModel item, ValidacaoItemCopiaInternaParam param)
        {
            // Checks run in a fixed order and the first failure returns its message: missing,
            // paused, deleted, discontinued, platform, deleted size, wizard option, then combo.
            PRODUTODETALHE produtoDetalhe = Options.Unit.ProdutoDetalhe.Find(item.CodigoProdutoDetalhe);
            if (produtoDetalhe == null)
                return "Produto não encontrado";

            // The product name comes from the PRODUTOS navigation for every message from here on.
            if (produtoDetalhe.DATAPAUSADO != null)
                return $"Produto pausado ({produtoDetalhe.PRODUTOS.NOME})";

            if (produtoDetalhe.DATADELETE != null)
                return $"Produto excluído ({produtoDetalhe.PRODUTOS.NOME})";

            if (produtoDetalhe.PRODUTOS.DESCONTINUADO == OpcoesSN.Sim)
                return $"Produto descontinuado ({produtoDetalhe.PRODUTOS.NOME})";

            // vendas pela chamada que só pode copiar de produtos editáveis; opção de receita e produtos para venda em movimentação não são editáveis
            if (param.Plataforma != PlataformaVendaProdutos.Nenhum)
            {
                // Only the two option product types are checked against the platform. Each
                // platform maps to one flag: WebComandaFrente needs DESKTOP, WebComanda needs
                // COMANDAMOBILE, DeliveryWeb needs CARDAPIODIGITAL and DeliveryApp needs MELDANIA.
                // Any other platform passes.
                if (produtoDetalhe.PRODUTOS.CODIGOPRODUTOTIPO.GetValueOrDefault().In((int)ProdutoTipos.OpcaoProdutoSimples, (int) ProdutoTipos.OpcaoProdutoKit))
                {
                    string mensagem = $"Produto não disponível para plataforma ({produtoDetalhe.PRODUTOS.NOME})";
                    if (param.Plataforma == PlataformaVendaProdutos.WebComandaFrente && !produtoDetalhe.DESKTOP)
                        return mensagem;
                    if (param.Plataforma == PlataformaVendaProdutos.WebComanda && !produtoDetalhe.COMANDAMOBILE)
                        return mensagem;
                    if (param.Plataforma == PlataformaVendaProdutos.DeliveryWeb && !produtoDetalhe.CARDAPIODIGITAL)
                        return mensagem;
                    if (param.Plataforma == PlataformaVendaProdutos.DeliveryApp && !produtoDetalhe.MELDANIA)
                        return mensagem;
                }
            }

            // This applies only when the product detail has a size. A deleted size then blocks the
            // copy.
            if (produtoDetalhe.CODIGOPRODUTOTAMANHO != null && produtoDetalhe.PRODUTOTAMANHO?.DATADELETE != null)
                return $"Produto por tamanho excluído ({produtoDetalhe.PRODUTOS.NOME})";

            // A selected wizard answer blocks the copy if the option or its question has been
            // deleted.
            if (item.CodigoOpcaoWizardSelecionada != null)
            {
                WIZARDOPCOES opcao = Options.Unit.WizardOpcao.Find(item.CodigoOpcaoWizardSelecionada.Value);
                if (opcao.DATADELETE != null)
                    return "Opção de resposta excluída";

                if (opcao.WIZARDPERGUNTAS.DATADELETE != null)
                    return "Pergunta excluída";
            }

            // A combo item needs its parent's product detail. A principal item of this type gets
            // this message because no parent is set for it.
            if (item.TipoItem == PedidoItemTipos.ItemCombo)
            {
                if (param.CodigoProdutoDetalhePai == null)
                    return $"Configuração do produto pai no combo indisponível";

                // The item's product detail must appear among the combo options for the parent's
                // product detail.
                var combo = Options.Unit.ComboItemOpcao.SelecionarOpcaoCombo(param.CodigoProdutoDetalhePai.Value, item.CodigoProdutoDetalhe);
                if (combo == null)
                    return $"Produto não encontrado na lista de opções do combo";
            }
            // A null result means the item passed every check and can be copied.
            return null;
        }
        #endregion
    }
}
