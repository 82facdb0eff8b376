/*
 * Int-keyed ITENSPEDIDO contract that serves order items as entities or as int codes. The items
 * can be queried by order, by parent item, by kitchen and by payment. Several members take a
 * parent code, codPai or codItemPai, which the code-returning listings can supply. Filtering goes
 * through the FiltroItem and TiposItemFilho types, imported from the Commom and Models namespaces.
 * Bool checks cover active, launched and null-total items, and impressions of an item or its
 * children.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.ServiceAbstractions.Commom;
using Consumer.ServiceAbstractions.Repositories.Models;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IPedidoItemRepository : ICrudRepository<ITENSPEDIDO, int>
    {
        ITENSPEDIDO Localizar(int codigo);
        ITENSPEDIDO LocalizarPorItemOrigem(int codItemOrigem);
        IEnumerable<int> ListarCodigoPorPedido(int codPedido, bool apenasAtivos);
        /// <summary>
        /// Takes an order code even though its name refers to payment, and has the same signature
        /// as ListarCodigoPorPedido.
        /// </summary>
        IEnumerable<int> ListarCodigoPorPagamento(int codPedido, bool apenasAtivos);
        IEnumerable<int> ListarEstruturaCodigo(int codPai);
        IEnumerable<int> ListarEstruturaCodigoPrincipalPedido(int codPedido);
        /// <summary>
        /// Overload that adds a partirDe DateTime to the order-code structure query.
        /// </summary>
        IEnumerable<int> ListarEstruturaCodigoPrincipalPedido(int codPedido, System.DateTime partirDe);
        IEnumerable<int> ListarEstruturaCodigoPrincipalPedidoTotalNulo(int codPedido);
        /// <summary>
        /// Takes a kitchen code, a start DateTime and two nullable bools. Its int results match the
        /// type of the codItemPai parameter of ListarCodigoCozinhaFilhos.
        /// </summary>
        IEnumerable<int> ListarCodigoCozinhaPrincipal(int codCozinha, System.DateTime inicioEm,
            bool? produzido, bool? entregue);
        IEnumerable<int> ListarCodigoCozinhaFilhos(int codItemPai, int codCozinha);
        IEnumerable<ITENSPEDIDO> ListarPorPedido(int codPedido);
        /// <summary>
        /// Overload that narrows the order's items with a FiltroItem value.
        /// </summary>
        IEnumerable<ITENSPEDIDO> ListarPorPedido(int codPedido, FiltroItem filtro);
        IEnumerable<ITENSPEDIDO> ListarEstruturaPedido(int codPedido, int? codPai);
        /// <summary>
        /// Child listing, selected by a TiposItemFilho value and a somenteAtivos flag.
        /// </summary>
        IEnumerable<ITENSPEDIDO> ListarFilho(int codPai, TiposItemFilho tipo, bool somenteAtivos);
        /// <summary>
        /// Both arguments are nullable ints, so either the order code or the item code may be
        /// omitted.
        /// </summary>
        IEnumerable<ITENSPEDIDO> SelecionarPassivelDevolucao(int? codPedido, int? codItem);
        IEnumerable<ITENSPEDIDO> SelecionarItensNaoComplementoInterno(int codItemPai);
        bool VerificarItensAtivos(int codPedido);
        bool VerificarItensLancados(int codPedido);
        bool VerificarItensTotalNulo(int codPedido);
        bool VerificarImpressaoPrincipalOuFilhos(int codItem);
    }
}
