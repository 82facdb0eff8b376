/*
 * Chooses the date used to filter issued notes: emission date (0) or order opening date (1).
 */
using System.ComponentModel;

namespace Consumer.Services.Fiscal
{
    public enum FiltrosDataNFEmitida
    {
        [Description("Data da Emissão da Nota")]
        EmissaoNota = 0,
        [Description("Data de Abertura do Pedido")]
        AberturaPedido = 1
    }
}
