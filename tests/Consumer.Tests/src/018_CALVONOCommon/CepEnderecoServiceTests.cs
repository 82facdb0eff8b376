using CALVONO.Common.CepEndereco;
using Consumer.Tests.Suporte;
using Xunit;

namespace Consumer.Tests.Common
{
    /// <summary>
    /// The three CEP web services on the host of the CepEnderecoHost setting: the CEP stand-in of Suporte/ServicosLocais,
    /// which answers from its data file (01001-000: Praça da Sé, Sé, São Paulo - SP).
    /// </summary>
    public class CepEnderecoServiceTests
    {
        public CepEnderecoServiceTests()
        {
            ServicosLocais.Iniciar();
        }

        [Fact]
        public void EachServiceReadsTheAddressOfTheCep()
        {
            foreach (var provedor in new[] { EnderecoWsProvider.Correios, EnderecoWsProvider.RepublicaVirtual, EnderecoWsProvider.ViaCep })
            {
                var resultado = new CepEnderecoService().RetornaEnderecoPorCep("01001-000", provedor);

                Assert.True(resultado.Success, provedor + ": " + resultado.ErrorMessage);
                Assert.Equal("01001000", resultado.Model.Cep);
                Assert.Equal("Praça da Sé", resultado.Model.Logradouro);
                Assert.Equal("Sé", resultado.Model.Bairro);
                Assert.Equal("São Paulo", resultado.Model.Cidade);
                Assert.Equal("SP", resultado.Model.UF);
            }
        }

        // Um CEP que nenhum serviço conhece passa pelos três e fica com a resposta do último; um CEP inválido não consulta.
        [Fact]
        public void UnknownCepFallsThroughAllServicesAndInvalidCepIsRefused()
        {
            var desconhecido = new CepEnderecoService().RetornaEnderecoPorCep("99999-999");

            Assert.False(desconhecido.Success);
            Assert.Equal("CEP não encontrado.", desconhecido.ErrorMessage);
            Assert.Equal("CEP inválido.", new CepEnderecoService().RetornaEnderecoPorCep("0100", true).ErrorMessage);
        }
    }
}
