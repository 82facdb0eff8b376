/*
 * Four flags set by ImpressaoService from the NFC-e configuration; a new instance has all of them
 * false.
 */
namespace Consumer.Services.Impressao
{
    public class CupomImpressaoParam
    {
        public bool ExibeNaoValidoComoRecibo { get; set; }
        public bool ExibeNaoComprovaPagamento { get; set; }
        public bool ForcaExibicaoCnpj { get; set; }
        public bool ExibeCpfCliente { get; set; }
    }
} 
