/*
 * Print types numbered from 1, so the enum's default value 0 matches no member; each member
 * carries a display label.
 */
using Consumer.Common.AttributesAndMetaData.Enums;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoImpressaoModels
{
    public enum TiposImpressao
    {
        [EnumAttribute("Cozinha")]
        Cozinha         = 1,
        [EnumAttribute("Fechamento Conta")]
        FechamentoConta = 2
    }
}
