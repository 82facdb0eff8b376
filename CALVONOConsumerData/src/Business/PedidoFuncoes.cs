using System;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;

namespace CALVONO.Consumer.Data.Business
{
    public static class PedidoFuncoes
    {
        /// <summary>
        /// Tipo do pedido pelo NUMERO: -2 caixa, -1 balcão, 0 delivery; os demais são mesas/comandas.
        /// </summary>
        public static PedidosTipo RetornarTipo(int? numero)
            => numero switch
            {
                -2 => PedidosTipo.Encomenda,
                -1 => PedidosTipo.Multiplos,
                0 => PedidosTipo.Delivery,
                _ => PedidosTipo.Normal
            };

        public static PedidoOrigens RetornarOrigem(int codigoPedidoOrigem)
            => (PedidoOrigens)codigoPedidoOrigem;

        public static PedidoSituacoes RetornarSituacao(PEDIDOS pedido)
        {
            if (pedido.DATADELETE.HasValue)
                return PedidoSituacoes.Excluido;
            if (!pedido.DATAFECHAMENTO.HasValue)
                return PedidoSituacoes.EmAberto;
            return pedido.CODIGOCONTATOFIADO.HasValue ? PedidoSituacoes.FinalizadoFiado : PedidoSituacoes.FinalizadoPago;
        }

        /// <summary>
        /// Tempo desde a abertura até o fechamento, ou até agora se o pedido está aberto.
        /// </summary>
        public static TimeSpan CalcularDuracao(PEDIDOS pedido)
            => (pedido.DATAFECHAMENTO ?? DateTime.Now) - pedido.DATAABERTURA;

        public static string RetornarDuracaoTexto(TimeSpan duracao)
            => duracao.Days > 0
                ? $"{duracao.Days}d {duracao.Hours}h {duracao.Minutes}min"
                : $"{duracao.Hours}h {duracao.Minutes}min";

        public static string RetornarDuracaoTextoCupom(TimeSpan duracao)
            => $"{(int)duracao.TotalHours:00}:{duracao.Minutes:00}";

        public static bool VerificarAbertura(DateTime? dataFechamento, DateTime? dataExclusao)
            => !dataFechamento.HasValue && !dataExclusao.HasValue;

        /// <summary>
        /// Pedidos vindos do MeldaNia ou do DeliveryHub são integrados.
        /// </summary>
        public static bool VerificarIntegracao(PedidoOrigens? origem)
            => origem == PedidoOrigens.MeldaNiaGratis || origem == PedidoOrigens.MeldaNiaAppSite || origem == PedidoOrigens.DeliveryHub;
    }
}
