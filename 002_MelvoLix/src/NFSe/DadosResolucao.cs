/*
 * Resolve request data: an abstract base holds group, CNPJ and city name, and three subclasses
 * each add one key: Handle, NumNFSe, or RPS type, series and number.
 */
namespace MelvoLix.NFSe
{
    public abstract class DadosResolucao
    {
        public string Grupo { get; set; }
        public string Cnpj { get; set; }
        public string NomeCidade { get; set; }
    }

    public class DadosResolucaoFormato1 : DadosResolucao
    {
        public int Handle { get; set; }
    }

    public class DadosResolucaoFormato2 : DadosResolucao
    {
        public int NumNFSe { get; set; }
    }

    public class DadosResolucaoFormato3 : DadosResolucao
    {
        public TiposRps TipoRps { get; set; }
        public string SerieRps { get; set; }
        public int NumRps { get; set; }
    }
}
