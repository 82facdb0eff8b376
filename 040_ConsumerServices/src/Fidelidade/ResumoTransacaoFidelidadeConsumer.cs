/*
 * Extends the loyalty transaction summary with a list of ItemSemEstoque entries, which the
 * constructor creates empty so callers can add to it without a null check.
 */
using Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels;
using Consumer.Services.Estoque;
using System.Collections.Generic;

namespace Consumer.Services.Fidelidade
{
    public class ResumoTransacaoFidelidadeConsumer : ResumoTransacaoFidelidade
    {
        public List<ItemSemEstoque> ItensSemEstoque { get; set; }

        public ResumoTransacaoFidelidadeConsumer() 
        {
            ItensSemEstoque = new List<ItemSemEstoque>();
        }
    }
}
