/*
 * Holds a campaign's name and type with the singular and plural forms of its unit label.
 */
namespace Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels
{
    public class DadosCampanha
    {
        public string Nome { get; set; }
        public string Tipo { get; set; }
        public string MoedaSingular { get; set; }
        public string MoedaPlural { get; set; }
    }
}
