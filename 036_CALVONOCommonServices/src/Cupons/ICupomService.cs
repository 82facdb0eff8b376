/*
 * Data access for coupon validation: it finds a coupon by name and origin text, reads its schedule
 * for a weekday, and counts uses and purchases, each count receiving the current order code.
 */
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Services.Base;
using CALVONO.Common.Services.Endereco;

namespace CALVONO.Common.Services.Cupons
{
    public interface ICupomService
    {
        SingleResponse<ICupom> Selecionar(string nome, string origem, IDadosComplementaresParam complParam);

        /// <summary>
        /// The validator passes DayOfWeek cast to int, so Sunday is 0.
        /// </summary>
        AgendaResponse SelecionarAgenda(int codigoCupom, int diaSemana);

        int ContarUsoCupom(int codigoCupom, long codigoPedidoAtual);

        int ContarComprasCliente(long codigoCliente, long codigoPedidoAtual);

        int ContarComprasClienteCupom(long codigoCliente, int codigoCupom, long codigoPedidoAtual);
    }
}
