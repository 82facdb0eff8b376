/*
 * Order item contract built around an order code or an item code: select and list items and their
 * views; add, save and delete items; build and price ItemEstruturaModel structures; run validation
 * and permission checks; track printing status, payments and tips; recalculate; and read fiscal
 * ICMS data. Results come back wrapped in SingleResponse, ListResponse or IExecutionResponse.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Fiscal.FiscalModels;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.WizardModels;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;
using System;
using System.Collections.Generic;
using Consumer.ServiceAbstractions.RepositoriesCmd.PedidoItem;

namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public interface IItemPedidoService
    {
        SingleResponse<PedidoItemDto> Selecionar(int codPedidoItem);
        SingleResponse<PedidoItemVisaoModel> SelecionarItemVisao(int codPedidoItem);
        ListResponse<PedidoItemVisaoEstrutura> ListarItemVisaoEstrutura(int codPedido, SelecaoEstruturaParam param);
        /// <summary>
        /// estrutura defaults to null, so callers may omit it; unlike several other members, the
        /// result wraps a non-nullable int.
        /// </summary>
        SingleResponse<int> Adicionar(int codPedido, NovoItemParam param, ItemEstruturaModel estrutura = null);
        SingleResponse<PedidoItemDto> Salvar(PedidoItemDto dto);
        /// <summary>
        /// Excluir removes by item code and ExcluirPedido by order code, each with its own param
        /// type.
        /// </summary>
        IExecutionResponse Excluir(int codPedidoItem, ExclusaoItemParam param);
        IExecutionResponse ExcluirPedido(int codPedido, ExclusaoPedidoParam param);
        ListResponse<PedidoItemDto> ListarPedido(int codPedido, bool apenasAtivos);
        SingleResponse<ItemEstruturaModel> SelecionarItemEstruturaModel(int codPedidoItem);
        ListResponse<ItemEstruturaModel> ListarItemEstruturaModel(int codPedido, SelecaoEstruturaParam param);
        SingleResponse<ItemEstruturaModel> CopiarItemEstruturaModel(int codPedidoItem, bool manterValores);
        IExecutionResponse ValidarEstrutura(ItemEstruturaModel estrutura, ValidacaoEstruturaParam param);
        IExecutionResponse ValidarItens(int codPedido);
        IExecutionResponse VerificarEdicao(int codPedidoItem);
        SingleResponse<bool> VerificarItemComPagamento(int codPedidoItem);
        IExecutionResponse AdicionarGorjeta(int codPedido);
        IExecutionResponse RemoverGorjeta(int codPedido);
        IExecutionResponse RemoverPagamento(int codPagamento);
        SingleResponse<bool> VerificarItemImpresso(int codPedidoItem);
        /// <summary>
        /// These three return plain int lists for one order code, not item models.
        /// </summary>
        ListResponse<int> SelecionarItensPrincipais(int codPedido);
        ListResponse<int> SelecionarItensPrincipaisTotalNulo(int codPedido);
        ListResponse<int> SelecionarItensImpressos(int codPedido);
        SingleResponse<bool> VerificarImpressaoPendente(int codPedido);
        SingleResponse<OperacaoPermitidaItem> VerificarOperacaoPermitida(int codPedidoItem);
        IExecutionResponse TransferirPagamento(TransferenciaPagamentoParam param);
        IExecutionResponse AtribuirItemOrigem(int codPedidoItem, int codItemOrigem);
        IExecutionResponse VincularTransferenciaPedido(int codPedidoOrigem, int codPedidoDestino);

        /// <summary>
        /// Returns a single ItemFichaImpressa for a whole order code.
        /// </summary>
        SingleResponse<ItemFichaImpressa> RetornarQuantidadeItensFichas(int codPedido);
        IExecutionResponse RecalcularItem(int codPedidoItem);
        /// <summary>
        /// Overloads: one takes only an order code, the other also a DateTime partirDe;
        /// RecalcularItem handles a single item code.
        /// </summary>
        IExecutionResponse RecalcularItens(int codPedido);
        IExecutionResponse RecalcularItens(int codPedido, DateTime partirDe);
        IExecutionResponse RecalcularItensTotalNulo(int codPedido);
        /// <summary>
        /// These three take and return an ItemEstruturaModel; use the returned one, since the
        /// signature does not show whether the argument is altered.
        /// </summary>
        SingleResponse<ItemEstruturaModel> AtribuirPrecoEstrutura(ItemEstruturaModel estrutura, ValorEstruturaParam param);
        SingleResponse<ItemEstruturaModel> AtribuirMaiorPrecoTamanho(ItemEstruturaModel estrutura);
        SingleResponse<ItemEstruturaModel> CalcularValorEstrutura(ItemEstruturaModel estrutura);
        /// <summary>
        /// valorTotalItem is nullable, so the signature accepts null as an argument.
        /// </summary>
        SingleResponse<NFeItemIcms> RetornarIcmsDesoneradoItem(int codPedido, int codProduto, decimal? valorTotalItem);

        ListResponse<int> ListarItensParaImpressao(int codPedido, ItemPedidoImpressaoParam param);
        /// <summary>
        /// marcarComoProduzidoEntregue is a second flag passed alongside the item code.
        /// </summary>
        IExecutionResponse MarcarItemComoImpresso(int codItemPedido, bool marcarComoProduzidoEntregue);
        /// <summary>
        /// Takes a List of ComboItemInfo and returns ItemGrupoModel items.
        /// </summary>
        ListResponse<ItemGrupoModel> CriarFilhosCombo(List<ComboItemInfo> filhos);
        SingleResponse<ItemEstruturaModel> CriarEstruturaTamanho(ItemEstruturaModel estruturaAtual, CriacaoEstruturaTamanhoParam param);
        /// <summary>
        /// Takes two codes: codPedidoItemAntigo first and codPedidoIntNovo second.
        /// </summary>
        IExecutionResponse CopiarDadosMonitor(int codPedidoItemAntigo, int codPedidoIntNovo);

        SingleResponse<bool> VerificarItemComPagamentoCaixaFechado(int codPedidoItem);
        /// <summary>
        /// The result is a nullable bool, so besides true and false the wrapped value may be null.
        /// </summary>
        SingleResponse<bool?> VerificarItensNaoCalculados(int codPedido);
        SingleResponse<bool> ValidarItemPassivelCopia(int codPedidoItem, ValidacaoItemCopiaParam param);
        SingleResponse<ComparacaoResult> CompararItemEditado(int codItemOriginal);
        ListResponse<RespostasEscolhidasEdicao> SelecionarRespostasItemEdicao(int codPedidoItem);
        SingleResponse<ResumoItens> SelecionarResumoItens(int codPedido);

        /// <summary>
        /// Returns a decimal sum for one order code.
        /// </summary>
        SingleResponse<decimal> SomarItensPrincipais(int codPedido);

    }
}
