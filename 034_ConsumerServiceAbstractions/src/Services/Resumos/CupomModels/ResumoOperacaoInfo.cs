/*
 * Carries one cash operation for printing: its codes, type, amount, user, note, date and payment
 * form, plus an optional paid-bill part, the establishment header and the system version.
 */
using System;
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels.Commom;

namespace Consumer.ServiceAbstractions.Services.Resumos.CupomModels
{
    public class ResumoOperacaoInfo
    {
        /// <summary>
        /// Set once by the constructor and kept apart from DataOperacao, which callers set freely,
        /// so the two values may differ.
        /// </summary>
        public DateTime CriadaEm { get; private set; }
        public int Codigo { get; set; }
        public int CodigoCaixa { get; set; }
        public ImpressaoContaPaga ContaPaga { get; set; }
        public string Tipo { get; set; }
        public decimal Valor { get; set; }
        public string Usuario { get; set; }
        public string Observacao { get; set; }
        public DateTime DataOperacao { get; set; }
        public string FormaPagamento { get; set; }
        public ImpressaoEstabelecimento Estabelecimento { get; set; }
        public Version VersaoSistema { get; set; }

        public ResumoOperacaoInfo(DateTime momento)
        {
            CriadaEm = momento;
        }
    }
}
