/*
 * Generic pairing of a main element with a list of promotional ones; the list starts empty. Both
 * subclasses fix the element type to ItemGrupoModel.
 */
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    public class AjustePromocaoModel<T>
    {
        public T Principal { get; set; }
        public List<T> Promocoes { get; set; } = new List<T>();
    }
    public class AjustePromocaoItemModel : AjustePromocaoModel<ItemGrupoModel>
    {
    }
    public class AjustePromocaoElementoModel : AjustePromocaoModel<ItemGrupoModel>
    {

    }
}
