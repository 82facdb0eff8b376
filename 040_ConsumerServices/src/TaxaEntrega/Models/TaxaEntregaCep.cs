/*
 * A CEP rule in transfer form: a start CEP, with an optional end CEP or house-number bounds,
 * listed and added by the service.
 */
namespace Consumer.Services.TaxaEntrega.Models
{
    public class TaxaEntregaCep
    {
        public int Codigo { get; set; }
        public int CepInicial { get; set; }
        public int? CepFinal { get; set; }
        public int? NumeroInicial { get; set; }
        public int? NumeroFinal { get; set; }
    }
}
