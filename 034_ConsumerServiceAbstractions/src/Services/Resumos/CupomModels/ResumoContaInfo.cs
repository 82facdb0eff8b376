/*
 * Gathers everything a printed account summary needs: header messages, establishment, order,
 * delivery, items, payments and campaign. Flags choose which optional messages, observations and
 * complements appear. The creation moment arrives only through the constructor and cannot be
 * changed afterwards from outside.
 */
using System;
using System.Collections.Generic;
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels.Commom;

namespace Consumer.ServiceAbstractions.Services.Resumos.CupomModels
{
    public class ResumoContaInfo
    {
        public DateTime CriadaEm { get; private set; }
        public Version VersaoSistema { get; set; }
        public string MensagemCupom1 { get; set; }
        public string MensagemCupom2 { get; set; }
        public string MensagemNaoDocFiscal { get; set; }
        public string MensagemNaoValido1 { get; set; }
        public string MensagemNaoValido2 { get; set; }
        public string MensagemNaoComprovaPgto { get; set; }
        /// <summary>
        /// Unlike the addresses nested inside these parts, these references start null until
        /// assigned.
        /// </summary>
        public ImpressaoEstabelecimento Estabelecimento { get; set; }
        public ImpressaoPedido Pedido { get; set; }
        public ImpressaoDelivery Delivery { get; set; }
        /// <summary>
        /// Typed as IEnumerable, so a lazily built sequence would be evaluated again on every
        /// enumeration.
        /// </summary>
        public IEnumerable<ImpressaoPedidoItem> Itens { get; set; }
        public ImpressaoFinanceiro Financeiro { get; set; }
        public ImpressaoCampanha Campanha { get; set; }
        public bool ExibeMensagemNaoDocFiscal { get; set; }
        public bool ExibeNaoValidoComoRecibo { get; set; }
        public bool ExibeNaoComprovaPagamento { get; set; }
        public bool ExibeObservacoes { get; set; }
        public bool ExibeComplementos { get; set; }

        public ResumoContaInfo(DateTime momento)
        {
            CriadaEm = momento;
        }
    }
}
