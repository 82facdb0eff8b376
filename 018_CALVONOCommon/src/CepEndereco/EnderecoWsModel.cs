/*
 * Common address shape that each CEP provider fills from its own web service reply.
 */
namespace CALVONO.Common.CepEndereco
{
    public class EnderecoWsModel
    {
        public string Cep { get; set; }
        public string Logradouro { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
    }
}
