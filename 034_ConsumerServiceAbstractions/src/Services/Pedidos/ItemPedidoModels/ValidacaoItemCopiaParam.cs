/*
 * Copy validation input that holds only the sales platform.
 */
using CALVONO.Common;
using System;

namespace Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels
{
    [Serializable]
    public class ValidacaoItemCopiaParam
    {
        public PlataformaVendaProdutos Plataforma { get; set; }
    }

}
