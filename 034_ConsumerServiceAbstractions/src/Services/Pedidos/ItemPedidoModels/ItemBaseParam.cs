/*
 * Base for item operation inputs: an admin user code and a message flag that starts true. The
 * constructor sets nothing else.
 */
using Consumer.ServiceAbstractions.Services.All;
using CALVONO.Common;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public abstract class ItemBaseParam : BaseParam
    {
        public int CodigoUsuarioAdmin { get; set; }
        public bool InserirMensagem { get; set; } = true;

        public ItemBaseParam()
        {
        }
    }

}
