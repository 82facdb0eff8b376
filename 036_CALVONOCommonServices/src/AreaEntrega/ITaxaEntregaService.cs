/*
 * Declares three ways to find an ITaxaEntrega, each wrapped in a SingleResponse. One is an async
 * lookup from a full IEndereco. The other two are synchronous: one takes a cep and number string
 * pair, the other takes an IEndereco. Every method lets the extra data parameter default to null.
 */
using CALVONO.Common.Services.Base;
using Consumer.CommonObjects.Responses;
using CALVONO.Common.Services.AreaEntrega;
using System.Threading.Tasks;
using CALVONO.Common.Services.Endereco;

namespace CALVONO.Common.Services.AreaEntrega
{
    public interface ITaxaEntregaService
    {
        Task<SingleResponse<ITaxaEntrega>> LocalizarPorCepOuMapeamentoAsync(
            IEndereco endereco,
            IDadosComplementaresParam dadosComplementares = null);

        SingleResponse<ITaxaEntrega> LocalizarPorCep(
            string cep,
            string numero,
            IDadosComplementaresParam dadosComplementares = null);

        SingleResponse<ITaxaEntrega> LocalizarPorMapeamento(
            IEndereco endereco,
            IDadosComplementaresParam dadosComplementares = null);
    }
}
