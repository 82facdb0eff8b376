/*
 * IVA switch and percentage, loaded and saved as two configuration parameters.
 */
namespace Consumer.Services.Infra.Configuracao.API
{
    public class IvaConfigModel
    {
        public bool Ativo { get; set; }
        public decimal Percentual { get; set; }
    }
}
