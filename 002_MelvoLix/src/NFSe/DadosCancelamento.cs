/*
 * Cancellation request data: an abstract base holds group, CNPJ and city name, and three
 * subclasses each add one key: Handle, NumNFSe, or RPS type, series and number.
 */
namespace MelvoLix.NFSe
{
    public abstract class DadosCancelamento
    {
        public string Grupo { get; set; }
        public string Cnpj { get; set; }
        public string NomeCidade { get; set; }
    }

    public class DadosCancelamentoFormato1 : DadosCancelamento
    {
        public int Handle { get; set; }
    }

    public class DadosCancelamentoFormato2 : DadosCancelamento
    {
        public int NumNFSe { get; set; }
    }

    public class DadosCancelamentoFormato3 : DadosCancelamento
    {
        public TiposRps TipoRps { get; set; }
        public string SerieRps { get; set; }
        public int NumRps { get; set; }
    }
}
