namespace CALVONO.Common.PaymentHub.Models
{
    /// <summary>
    /// Comprador enviado na venda Cielo (CieloSale.Customer); nenhum campo é preenchido pelo código.
    /// </summary>
    public class PaymentHubCustomer
    {
    }
}
