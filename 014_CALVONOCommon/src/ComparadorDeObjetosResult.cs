/*
 * A plain holder for three strings, each settable on its own and null until assigned.
 */
namespace CALVONO.Common
{
    public class ComparadorDeObjetosResult
    {
        public string Campo { get; set; }
        public string Valor1 { get; set; }
        public string Valor2 { get; set; }
    }
}
