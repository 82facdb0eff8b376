/*
 * Pairs a creation moment, fixed at construction through a private setter, with the items to
 * print; Itens stays null until assigned.
 */
using System;
using System.Collections.Generic;
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels.Commom;

namespace Consumer.ServiceAbstractions.Services.Resumos.CupomModels
{
    public class ResumoEntregadorInfo
    {
        public DateTime CriadaEm { get; private set; }
        public IEnumerable<ImpressaoPedidoItem> Itens { get; set; }

        public ResumoEntregadorInfo(DateTime momento)
        {
            CriadaEm = momento;
        }
    }
}
