/*
 * Tip item settings read from CONFIGNFCE by ConfigNFCeService.ObterConfigGorjeta; product codes
 * may be null.
 */
namespace Consumer.Services.Config
{
    public class GorjetaViewModel
    {
        public bool HabilitaItemGorjeta { get; set; }
        public int? CodigoProdutoGorjeta { get; set; }
        public int? CodigoProdutoGorjetaExcedente { get; set; }
        public int LimitePercentualGorjeta { get; set; }
    }
}
