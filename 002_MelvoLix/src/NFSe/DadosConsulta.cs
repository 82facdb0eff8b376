/*
 * Holds query parameters: group, CNPJ and city name, plus Filtro, Campos, Inicio and Visao.
 */
namespace MelvoLix.NFSe
{
    public class DadosConsulta
    {
        public string Grupo { get; set; }
        public string Cnpj { get; set; }
        public string NomeCidade { get; set; }
        public string Filtro { get; set; }
        public string Campos { get; set; }
        public int Inicio { get; set; }
        public string Visao { get; set; }
    }
}
