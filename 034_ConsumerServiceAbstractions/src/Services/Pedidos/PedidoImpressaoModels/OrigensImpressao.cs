/*
 * Whether a print was automatic (0) or manual (1); each member carries a display label through
 * EnumAttribute.
 */
using Consumer.Common.AttributesAndMetaData.Enums;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoImpressaoModels
{
    public enum OrigensImpressao
    {
        [EnumAttribute("Automatica")]
        Automatica = 0,

        [EnumAttribute("Manual")]
        Manual = 1
    }
}
