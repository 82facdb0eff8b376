/*
 * Returns the chosen option, a client name, an optional view type and mode, and a list of
 * per-campaign summaries.
 */
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels
{
    public class RetornoTransacaoFidelidade
    {
        public OpcoesTransacaoFidelidade Opcao;
        public string NomeCliente { get; set; }
        public TipoVisualizacaoExtrato? TipoVisualizacao { get; set; }
        public ModoVisualizacaoExtrato? ModoVisualizacao { get; set; }
        public List<ResumoPontuacaoViewModel> Resumos { get; set; }
    }
}
