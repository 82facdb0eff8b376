/*
 * Declares the lookups that resolve incoming order data to local customer, address and
 * payment-method codes, plus the mapping of iFood items into domain Items.
 */
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Responses;
using System.Collections.Generic;
using Item = DeliveryIntegration.Domain.Models.Item;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    public interface IConsumerDataService
    {
        bool DeveVincularCliente(OrderType tipoPedido, string idExterno, string documento);
        /// <summary>
        /// The search methods return int?, so a no-match result can be expressed as null.
        /// </summary>
        int? PesquisaCliente(int providerId, string idExterno, string documento, string nome, string endereco, string numero);
        /// <summary>
        /// Takes the nullable customer code from PesquisaCliente, so it can be called even when no
        /// customer was found.
        /// </summary>
        int? PesquisaClienteEndereco(int? codigoClienteConsumer, string cep, string logradouro, string numero, string complemento);
        int? PesquisaMetodoPagamento(string nome, string operadora, bool online, OrderOriginProvider provider);

        /// <summary>
        /// One iFood response item maps to a list of domain Items; AdicionarQuantidadeDeItens then
        /// works on such a processed list.
        /// </summary>
        List<Item> MapearItemIfood(Models.Responses.Item itemIfood);
        void AdicionarQuantidadeDeItens(IList<Item> itensProcessados);
    }
}
