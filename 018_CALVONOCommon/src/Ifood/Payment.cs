/// <summary>
/// Pagamento de um pedido iFood (API v1), no namespace global como os callers o usam.
/// </summary>
public class Payment
{
    public string code { get; set; }
    public string name { get; set; }
    public decimal value { get; set; }
    public bool prepaid { get; set; }
    public decimal? changeFor { get; set; }
}
