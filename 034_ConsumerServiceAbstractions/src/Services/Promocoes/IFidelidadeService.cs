/*
 * Loyalty contract keyed mostly by order code. It scores an order and redeems products, and it
 * reverses redemptions for a cancelled order, a cancelled item or a single statement entry. Each
 * reversal takes an EstornoExtratoParam. Cashback members use, reverse and report Decimal amounts.
 * RetornarSaldoCashback is keyed by customer, and VerificarPontosParaResgate by contact.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels;
using System;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Promocoes
{
    public interface IFidelidadeService
    {
        SingleResponse<RetornoTransacaoFidelidade> RetornarTransacao(Int32 codPedido);
        SingleResponse<Boolean> PontuarFidelidade(Int32 codPedido);
        SingleResponse<Boolean> VerificarPontosParaResgate(Int32 codContato);
        SingleResponse<ResumoTransacaoFidelidade> ResgatarProduto(Int32 codPedido, ResgateProdutoParam param);
        IExecutionResponse EstornarResgatePedidoCancelado(Int32 codPedido, EstornoExtratoParam param);
        IExecutionResponse EstornarResgateItemCancelado(Int32 codPedidoItem, EstornoExtratoParam param);
        IExecutionResponse EstornarItemExtrato(Int32 codCompanhaExtrato, EstornoExtratoParam param);
        SingleResponse<Decimal> UtilizarCashback(Int32 codPedido, List<ClienteCashbackUso> lista);
        SingleResponse<Decimal> EstornarCashback(Int32 codPedido, EstornoExtratoParam param);
        SingleResponse<Decimal> RetornarSaldoCashback(Int32 codCliente);
        SingleResponse<Decimal> RetornarUsoCashbackPedido(Int32 codPedido);
    }
}
