/*
 * Contract for CEP lookup services: postal code text goes in, and a wrapped EnderecoWsModel comes
 * out.
 */
using Consumer.CommonObjects.Responses;

namespace CALVONO.Common.CepEndereco
{
    public interface ICepEnderecoProvider
    {
        SingleResponse<EnderecoWsModel> RetornaEnderecoPorCep(string cep);
    }
}
