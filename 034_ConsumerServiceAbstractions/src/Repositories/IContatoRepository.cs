/*
 * Int-keyed CONTATOS contract with selectors by order, collaborator and client, and listings of
 * collaborators, delivery clients and phone matches.
 */
using System;
using System.Collections.Generic;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.ServiceAbstractions.Services.Pedidos.ClienteModels;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Repositories
{
    public interface IContatoRepository : ICrudRepository<CONTATOS, int>
    {
        CONTATOS SelecionarPorPedido(int codPedido);
        /// <summary>
        /// The codigoFuncao argument is a nullable int here; in ListarColaboradores the same
        /// parameter defaults to null.
        /// </summary>
        CONTATOS SelecionarColaborador(int codigo, bool apenasAtivos, int? codigoFuncao);
        CONTATOS SelecionarCliente(int codigo, bool apenasAtivos);
        IEnumerable<CONTATOS> ListarColaboradores(bool apenasAtivos, int? codigoFuncao = null);
        /// <summary>
        /// Returns ClienteSearchView projections instead of CONTATOS entities, and takes an
        /// optional reference DateTime.
        /// </summary>
        IEnumerable<ClienteSearchView> ListarClientesDelivery(DateTime? dataRef);
        IEnumerable<CONTATOS> ListarClientesPorTelefone(string fone);
    }
}
