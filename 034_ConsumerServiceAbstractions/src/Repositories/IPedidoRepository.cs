/*
 * Int-keyed PEDIDOS contract with positional selectors (first, last), selection by code or open
 * number, and period and status listings. It also returns a number projection typed by
 * InfoPedidoNumero from the PedidoModels namespace.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.ServiceAbstractions.Repositories.PedidoModels;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IPedidoRepository : ICrudRepository<PEDIDOS, int>
    {
        PEDIDOS SelecionarPrimeiro();
        PEDIDOS SelecionarUltimo();
        PEDIDOS Selecionar(int codPedido);
        PEDIDOS SelecionarNumeroAberto(int numero);
        /// <summary>
        /// The period is passed as an Intervalo&lt;DateTime&gt; from CALVONO.Common.
        /// </summary>
        IEnumerable<PEDIDOS> ListarPeriodo(Intervalo<System.DateTime> periodo);
        IEnumerable<int> ListarCodigoAguardandoImpressao();
        /// <summary>
        /// Takes an int qtd followed by a params string array, so the tags can be passed as
        /// separate arguments or as one array.
        /// </summary>
        IEnumerable<int> ListarCodigosMobilePorTag(int qtd, params string[] tags);
        /// <summary>
        /// Returns an InfoPedidoNumero projection instead of a PEDIDOS entity.
        /// </summary>
        InfoPedidoNumero SelecionarNumero(int codPedido);
        IEnumerable<PEDIDOS> ListarMesasOuComandasAbertos();
    }
}
