namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// Oferta de up-sell exibida ao cliente da assinatura.
    /// </summary>
    public class UpSellOfferDto
    {
        public int Id { get; set; }
        public string? Title { get; set; }
        public string? Text { get; set; }
        public string? Url { get; set; }
    }
}
