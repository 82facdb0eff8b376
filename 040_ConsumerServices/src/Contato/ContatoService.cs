/*
 * Reads contacts, addresses and delivery-person records through the inherited Db context, and
 * wraps each result or caught exception in a response object instead of letting it propagate.
 * Delivery-person lookups go through SelecaoEntregador, an untracked query that drops rows whose
 * linked contact has a delete date. VincularEntregador first runs the code lookup and stops only
 * on a failed response, then loads the row with tracking and either inserts or updates it.
 * DesvincularEntregador removes the row. ValidarEntregador chains SelecionarContato with rule
 * checks, and its own catch turns each failed rule into a failed response.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.Services.TaxaEntrega.Models;
using CALVONO.Common.Extensions;
using CALVONO.Common.Services.AreaEntrega;
using CALVONO.Common.Services.Endereco;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Data.Entity;
using System.Linq;

namespace Consumer.Services.Contato
{
    public class ContatoService : ServiceContext
    {
        /// <summary>
        /// The query is built lazily, so each caller's FirstOrDefault adds its own filter and runs
        /// a single query. Entities read through it are not tracked, so changing them and calling
        /// SaveChanges does not persist anything.
        /// </summary>
        private IQueryable<ENTREGADOR> SelecaoEntregador
            => Db.ENTREGADOR.AsNoTracking()
                 .Where(r => r.CONTATOS.DATADELETE == null);

        public ContatoService() : base() { }

        public ContatoService(ILogger logger, string connectionString) : base(logger, connectionString) { }

        public ContatoService(ILogger logger, ConsumerContext context) : base(logger, context) { }

        public SingleResponse<CONTATOS> SelecionarContato(int codigo)
        {
            SingleResponse<CONTATOS> response = null;

            try
            {
                // A code with no match gives a successful response whose Model is null, not an
                // error, so callers such as ValidarEntregador check Model themselves. Unlike
                // SelecaoEntregador, this query does not skip deleted contacts.
                response = new SingleResponse<CONTATOS>(Db.CONTATOS.FirstOrDefault(r => r.CODIGO == codigo));
            }
            catch (Exception e)
            {
                response = new SingleResponse<CONTATOS>(e);
            }

            return response;
        }

        public SingleResponse<Endereco> SelecionarEndereco(int codigoEndereco)
        {
            SingleResponse<Endereco> response = null;

            try
            {
                // SingleOrDefault throws if more than one address has the code; the catch below
                // returns that as a failed response.
                var endereco = Db.ENDERECO.SingleOrDefault(r => r.CODIGO == codigoEndereco);
                Db.RefreshEntity(endereco);

                // A fee code that points to a missing or soft-deleted fee is cleared on the entity
                // before conversion, so the returned Endereco carries null instead of a stale
                // code. The change is only in memory, because this method never saves it.
                if (endereco.CODIGOTAXAENTREGA != null)
                {
                    var taxa = Db.TAXAENTREGA
                                 .SingleOrDefault(r => r.CODIGO == endereco.CODIGOTAXAENTREGA && !r.DATADELETE.HasValue);

                    if (taxa == null)
                        endereco.CODIGOTAXAENTREGA = null;
                }

                response = new SingleResponse<Endereco>(Endereco.ConvertFromDb(endereco));
            }
            catch (Exception ex)
            {
                response = new SingleResponse<Endereco>(ex);
            }

            return response;
        }

        /// <summary>
        /// Seleciona um entregador pelo código.
        /// <para>O código é o mesmo gerado na tabela de contatos.</para>
        /// </summary>
        public SingleResponse<ENTREGADOR> SelecionarEntregador(int codigo)
        {
            SingleResponse<ENTREGADOR> response = null;

            try
            {
                // A successful response with a null Model means no delivery person with a
                // non-deleted contact has this code.
                response = new SingleResponse<ENTREGADOR>(SelecaoEntregador.FirstOrDefault(r => r.CODIGO == codigo));
            }
            catch (Exception e)
            {
                response = new SingleResponse<ENTREGADOR>(e);
            }

            return response;
        }

        /// <summary>
        /// Seleciona um entregador a partir do identificador da app. Na maioria das vezes uma id de integração.
        /// </summary>
        public SingleResponse<ENTREGADOR> SelecionarEntregador(string identificador)
        {
            SingleResponse<ENTREGADOR> response = null;

            try
            {
                // If several active delivery persons share the identifier, the first row the
                // database returns is taken, because the query has no ordering.
                response = new SingleResponse<ENTREGADOR>(SelecaoEntregador.Where(r => r.IDENTIFICADORAPP == identificador)
                                                                           .FirstOrDefault());
            }
            catch (Exception e)
            {
                // Unlike the code-based overload, this failure carries a specific resource message
                // along with the exception.
                response = new SingleResponse<ENTREGADOR>(e, ContatoServiceRes.OcorreuErroAoSelecionarEntregador);
            }

            return response;
        }

        public ExecutionResponse VincularEntregador(int codigo, string idIntegracao)
        {
            // Only a failed lookup, meaning an exception, stops here. A null Model for an unknown
            // code still goes on to the insert branch below.
            var responseEntrega = this.SelecionarEntregador(codigo);

            if (!responseEntrega.Success)
                return responseEntrega;

            ExecutionResponse response;

            try
            {
                bool add = false;
                // The row is queried again with tracking because SelecaoEntregador is untracked
                // and hides rows whose contact is deleted. The row found here can therefore be one
                // that the lookup above did not return.
                var entregador = Db.ENTREGADOR.Where(r => r.CODIGO == codigo).FirstOrDefault();

                if (entregador == null)
                {
                    add = true;
                    // A new row reuses the contact code as its key, which keeps the two tables
                    // aligned by code.
                    entregador = new ENTREGADOR() { CODIGO = codigo };
                }

                entregador.IDENTIFICADORAPP = idIntegracao;

                // Setting the state explicitly makes SaveChanges issue an INSERT for a new row and
                // an UPDATE for an existing one.
                Db.Entry(entregador).State = add ? EntityState.Added : EntityState.Modified;
                Db.SaveChanges();

                response = new ExecutionResponse(true, ContatoServiceRes.EntregadorSalvoComSucesso);
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(ex);
            }

            return response;
        }

        public ExecutionResponse DesvincularEntregador(int codigo)
        {
            ExecutionResponse response;

            try
            {
                // Find returns an entity the context already tracks before it queries the
                // database.
                var entregador = Db.ENTREGADOR.Find(codigo);

                Db.ENTREGADOR.Remove(entregador);
                Db.SaveChanges();

                response = new ExecutionResponse(true, ContatoServiceRes.EntregadorDesvinculadoComSucesso);
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(ex);
            }

            return response;
        }

        /// <summary>
        /// Valida se o entregador existe de acordo com os pré requisitos necessários para rodar fluxo delivery pela app
        /// </summary>
        public ExecutionResponse ValidarEntregador(int codigoColaborador, string msgComplementar = "")
        {
            ExecutionResponse response;

            try
            {
                // The lookup is on the contact, not on the delivery-person row; the
                // delivery-person data is reached through the contact's ENTREGADOR navigation
                // property.
                var responseContatoEntregador = SelecionarContato(codigoColaborador);
                if (!responseContatoEntregador.Success)
                    return responseContatoEntregador;

                var contatoEntregador = responseContatoEntregador.Model;

                // The checks run in order and stop at the first failure: missing contact, then
                // empty CNPJOUCPF, then a missing app identifier. msgComplementar is passed to
                // each resource format string, so callers can add context to the message.
                if (contatoEntregador == null)
                    throw new RuleValidationException(string.Format(ContatoServiceRes.EntregadorNaoLocalizado, codigoColaborador, msgComplementar));

                if (string.IsNullOrEmpty(contatoEntregador.CNPJOUCPF))
                    throw new RuleValidationException(string.Format(ContatoServiceRes.EntregadorNaoPossuiDocumentoValido, contatoEntregador.NOME, contatoEntregador.CODIGO, msgComplementar));

                // The null-conditional makes a contact with no delivery-person row fail the same
                // way as one with an empty identifier.
                if (string.IsNullOrEmpty(contatoEntregador.ENTREGADOR?.IDENTIFICADORAPP))
                    throw new RuleValidationException(string.Format(ContatoServiceRes.EntregadorNaoSincronizado, contatoEntregador.NOME, contatoEntregador.CODIGO, msgComplementar));

                response = new ExecutionResponse();
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(ex);
            }

            return response;
        }
    }
}
