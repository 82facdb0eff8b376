/*
 * Input for changing an order's status: a Status string, flags and an optional moment, added to
 * the inherited origin parameters.
 */
using Consumer.Common;
using Consumer.ServiceAbstractions.Services.All;
using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Pedidos.DeliveryModels
{
    public class AtualizacaoStatusParam : OrigemBaseParam
    {
        public bool OrigemLista { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Starts true, and neither constructor changes it.
        /// </summary>
        public bool InserirMensagem { get; set; } = true;
        public DateTime? Momento { get; set; }

        public AtualizacaoStatusParam() { }
        /// <summary>
        /// Sets only Status and leaves every other member at its default.
        /// </summary>
        public AtualizacaoStatusParam(string status)
        {
            Status = status;
        }
    }
}
