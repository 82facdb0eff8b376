/*
 * Input for removing an item: a reason and a list of integer codes for stock return, added to the
 * shared item parameters.
 */
using Consumer.ServiceAbstractions.Services.All;
using CALVONO.Common;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public class ExclusaoItemParam : ItemBaseParam, IRemocaoParam
    {
        public string Motivo { get; set; }
        public List<int> DevolucaoEstoque { get; set; }
    }

}
