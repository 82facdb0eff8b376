/*
 * Int-keyed PAGAMENTOS contract with checks and listings by order code, plus a match against
 * integrated-payment details.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IPagamentoRepository : ICrudRepository<PAGAMENTOS, int>
    {
        bool VerificarPagamentoAtivo(int codPedido);
        IEnumerable<PAGAMENTOS> ListarPedido(int codPedido, bool apenasAtivos);
        /// <summary>
        /// Same arguments as ListarPedido, but it returns int codes instead of entities.
        /// </summary>
        IEnumerable<int> ListarCodigoPedido(int codPedido, bool apenasAtivos);
        /// <summary>
        /// Takes a decimal value, two strings and a nullable long transaction number, and returns a
        /// bool.
        /// </summary>
        bool VerificarPagamentoIntegrado(decimal valor, string observacao, string numeroAutorizacao, long? nsuTransacao);
    }
}
