/*
 * Delivery app switch and restaurant identifier, read from two configuration parameters.
 */
namespace Consumer.Services.Infra.Configuracao.API
{
    public class AppEntregadorModel
    {
        public bool Ativo { get; set; }
        public string Identificador { get; set; }
    }
}
