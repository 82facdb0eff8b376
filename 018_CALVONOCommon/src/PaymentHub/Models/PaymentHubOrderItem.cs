namespace CALVONO.Common.PaymentHub.Models
{
    /// <summary>
    /// Item do pedido enviado na venda Cielo (CieloSale.Items); nenhum campo é preenchido pelo código.
    /// </summary>
    public class PaymentHubOrderItem
    {
    }
}
