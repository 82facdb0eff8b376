/*
 * Pairs a CpfCnpj text with a count and a summed decimal value.
 */
namespace Consumer.Services.Fiscal.UFs.SC
{
    public class TotalizacaoNFCeCpf
    {
        public string CpfCnpj { get; set; }
        public int Quantidade { get; set; }
        public decimal SomaValor { get; set; }
    }
}
