// Stand-in data of the CEP lookup and maps stand-ins (ServicoCep, ServicoMapas): the address and coordinates of a
// few CEPs, read from dados/enderecos.csv (cep;logradouro;bairro;cidade;uf;latitude;longitude), embedded in the
// stand-in.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ServicosExternos
{
    public class Endereco
    {
        public string Cep { get; set; }
        public string Logradouro { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public static class Enderecos
    {
        public static readonly IReadOnlyList<Endereco> Todos = Ler();

        /// <summary>O endereço do CEP (com ou sem hífen), ou null.</summary>
        public static Endereco PorCep(string cep)
        {
            var digitos = Regex.Replace(cep ?? "", "[^0-9]", "");
            return Todos.FirstOrDefault(e => e.Cep == digitos);
        }

        /// <summary>Sem acentos e em minúsculas, para comparar textos de endereço.</summary>
        public static string Normalizar(string texto)
        {
            var sb = new StringBuilder();
            foreach (var c in (texto ?? "").Normalize(NormalizationForm.FormD))
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    sb.Append(char.ToLowerInvariant(c));
            return sb.ToString();
        }

        private static List<Endereco> Ler()
        {
            using (var leitor = new StreamReader(typeof(Enderecos).Assembly.GetManifestResourceStream("ServicosExternos.enderecos.csv"), Encoding.UTF8))
                return leitor.ReadToEnd().Split('\n').Skip(1).Where(l => l.Trim() != "").Select(l => l.Trim().Split(';')).Select(c => new Endereco
                {
                    Cep = c[0],
                    Logradouro = c[1],
                    Bairro = c[2],
                    Cidade = c[3],
                    UF = c[4],
                    Latitude = double.Parse(c[5], CultureInfo.InvariantCulture),
                    Longitude = double.Parse(c[6], CultureInfo.InvariantCulture)
                }).ToList();
        }
    }
}
