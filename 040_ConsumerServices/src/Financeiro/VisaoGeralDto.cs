/*
 * Holds the three groups that MeuNegocioService.RetornarVisaoGeral fills: revenue by order kind,
 * receipts, and current account.
 */
namespace Consumer.Services.Financeiro
{
    public class VisaoGeralDto
    {
        public GrupoDescricaoValor<decimal> FaturamentoTipoPedido { get; set; }

        public GrupoDescricaoValor<decimal> Recebimentos { get; set; }

        public GrupoDescricaoValor<decimal> Fiado { get; set; }
    }
}
