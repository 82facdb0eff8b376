/*
 * Holds a single key value.
 */
namespace Consumer.Services.Fiscal.NFCe;

public class NumeroSerieNFViewModel
{
    public string Chave { get; set; }
}
