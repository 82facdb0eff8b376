/*
 * Outcome of a payment step: boolean flags plus an on-credit entry and POS payments. These use the
 * same types as Fiado and PagamentoPosList in PagamentoInfoOpcao. The list stays null unless set.
 */
using Consumer.ServiceAbstractions.Services.Financas.ContaCorrenteModels;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Financas.PagamentoModels
{
    public class RespostaPagamento
    {
        public bool Finalizar { get; set; }
        public bool Imprimir { get; set; }
        public LancamentoParam Fiado { get; set; }
        public bool Atualizar { get; set; }
        public bool ImprimirSenhaAtendimento { get; set; }
        public bool FinalizarStatusDelivery { get; set; }
        public List<PagamentoPos> PagamentoPosList { get; set; }
    }
}
