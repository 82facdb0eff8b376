/*
 * Observation attached to an item: free text and a list of display entries, both starting empty.
 * The string constructor chains to the default one first. ItemFichaImpressa pairs a quantity with
 * a printed quantity.
 */
using Consumer.Common.Misc;
using CALVONO.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    [Serializable]
    public class ItemObservacaoModel
    {
        /// <summary>
        /// Comentário livre do item
        /// </summary>
        public string Livre { get; set; } = "";
        public List<ItemExibicaoInt32> Lista { get; set; } = new List<ItemExibicaoInt32>();

        public ItemObservacaoModel()
        {
        }
        public ItemObservacaoModel(string livre) : this()
        {
            this.Livre = livre;
        }
    }

    public class ItemFichaImpressa
    {
        public int Quantidade { get; set; }
        public int QuantidadeImpressa { get; set; }
    }
}
