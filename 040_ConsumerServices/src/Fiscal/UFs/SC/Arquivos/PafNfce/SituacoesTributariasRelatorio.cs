/*
 * Gives the one-letter codes for tax situations, each sized to fit the one-character
 * SituacaoTributaria fields of D3 and P2.
 */
namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.PafNfce
{
    public static class SituacoesTributariasRelatorio
    {
        public static string Isento => "I";
        public static string NaoTributado => "N";
        public static string SubstituicaoTributaria => "F";
        public static string TributadoPeloIcms => "T";
        public static string TributadoPeloISSQN = "S";
    }
}
