/*
 * Single-letter status codes for the W4 StatusRE field. GerarZ4 writes Atendida ("A") unless the
 * order is deleted, then Denegada ("D").
 */
namespace Consumer.Services.Fiscal.UFs.SC.Arquivos.RequisicoesExternas
{
    public static class REStatus
    {
        public static string Recebida
        {
            get { return "R"; }
        }

        public static string Atendida
        {
            get { return "A"; }
        }

        public static string Denegada
        {
            get { return "D"; }
        }
    }
}
