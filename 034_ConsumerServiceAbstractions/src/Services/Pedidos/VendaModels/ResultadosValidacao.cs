/*
 * Order validation results numbered implicitly from Sucesso (0); each carries its user-facing
 * message in EnumAttribute.
 */
using Consumer.Common.AttributesAndMetaData.Enums;

namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
    public enum ResultadosValidacao
    {
        [EnumAttribute("Pedido válido.")]
        Sucesso
        , [EnumAttribute("Caixa está fechado. Abra o caixa para continuar")]
        CaixaFechado
        , [EnumAttribute("Habilite mais pedidos em sua licença")]
        LimitePedido
    }
}
