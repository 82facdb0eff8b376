/*
 * Print request data: the abstract base carries group, CNPJ, city name and a TiposRetornoImpressao
 * value in Url; three subclasses each add one key: Handle, NumNFSe, or RPS type, series and
 * number.
 */
namespace MelvoLix.NFSe
{
    public abstract class DadosImpressao
    {
        public string Grupo { get; set; }
        public string Cnpj { get; set; }
        public string NomeCidade { get; set; }
        public TiposRetornoImpressao Url { get; set; }
    }

    public class DadosImpressaoFormato1 : DadosImpressao
    {
        public int Handle { get; set; }
    }

    public class DadosImpressaoFormato2 : DadosImpressao
    {
        public int NumNFSe { get; set; }
    }

    public class DadosImpressaoFormato3 : DadosImpressao
    {
        public TiposRps TipoRps { get; set; }
        public string SerieRps { get; set; }
        public int NumRps { get; set; }
    }
}
