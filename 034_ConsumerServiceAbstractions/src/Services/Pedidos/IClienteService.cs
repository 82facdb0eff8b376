/*
 * Customer contract: search by param or phone; select by code, order or phone; fetch the next code
 * and a cellphone record; and save a ClienteDto.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos.ClienteModels;

namespace Consumer.ServiceAbstractions.Services.Pedidos
{
    public interface IClienteService
    {
        ListResponse<ClienteModel> Pesquisar(PesquisaClienteParam param);
        ListResponse<ClienteModel> ListarPorTelefone(string fone);
        SingleResponse<ClienteModel> SelecionarPrimeiro();
        SingleResponse<ClienteModel> Selecionar(int codCliente);
        SingleResponse<int?> SelecionarProximoCodigo(int codCliente);
        SingleResponse<ClienteModel> SelecionarPorPedido(int codPedido);
        /// <summary>
        /// Unlike ListarPorTelefone, this returns a single match and adds a completo flag.
        /// </summary>
        SingleResponse<ClienteModel> SelecionarPorTelefone(string fone, bool completo);
        SingleResponse<ClienteTelefoneModel> SelecionarCelular(int codCliente);
        SingleResponse<int?> Salvar(ClienteDto dto);
    }
}
