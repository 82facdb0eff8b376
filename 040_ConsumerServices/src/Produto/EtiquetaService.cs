/*
 * Reads and maintains ETIQUETAS rows (called categorias in its messages) through the Db context
 * inherited from ServiceContext. It returns ListResponse, SingleResponse or ExecutionResponse
 * objects instead of letting exceptions escape. Both listing queries skip rows that have
 * DATADELETE set and then go through Ordenar, whose order depends on a shared static setting.
 * Salvar first calls VerificarExistencia to reject a duplicate name, then inserts or updates.
 * Excluir deletes logically: it keeps the row, renames it and stamps DATADELETE with the server's
 * time.
 */
using Consumer.Common.Db;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Db.Firebird;
using Consumer.Resources;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.Repositories;
using Consumer.Services.Infra.Repositories;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Data.Entity;
using System.Linq;

namespace Consumer.Services.Produto
{
    public class EtiquetaService : ServiceContext
    {
        #region Construtores

        /// <summary>
        /// Both constructors only pass their arguments to ServiceContext: one gives a connection
        /// string, the other an existing ConsumerContext.
        /// </summary>
        public EtiquetaService(ILogger logger, string connectionString) : base(logger, connectionString)
        { }
        public EtiquetaService(ILogger logger, ConsumerContext context) : base(logger, context)
        { }

        #endregion

        #region Métodos privados

        private IQueryable<ETIQUETAS> Ordenar(IQueryable<ETIQUETAS> query)
        {
            // The order is chosen on each call from the static
            // DbSetProdutoExtensions.OrdenacaoCategorias, which is compared with the description
            // text of OpcoesOrdenacaoProduto.Alfabetica.
            if (DbSetProdutoExtensions.OrdenacaoCategorias == OpcoesOrdenacaoProduto.Alfabetica.GetDescription())
            {
                query = query.OrderBy(r => r.DESCRICAO);
            }
            else
            {
                // Any other setting sorts by ORDEM and breaks ties by DESCRICAO, so two rows with
                // ORDEM 1 come out alphabetically.
                query = query.OrderBy(r => r.ORDEM).ThenBy(r => r.DESCRICAO);
            }
            return query;
        }

        #endregion

        #region Métodos públicos

        /// <summary>
        /// Método responsável por listar as etiquetas no banco
        /// </summary>
        public ListResponse<ETIQUETAS> Listar()
        {
            ListResponse<ETIQUETAS> response = null;
            try
            {
                // The query is deferred and only reaches the database at ToList, which is inside
                // the try, so database errors become a failed response.
                var etiquetas = Db.ETIQUETAS.Where(r => r.DATADELETE == null);
                etiquetas = Ordenar(etiquetas);
                response = new ListResponse<ETIQUETAS>(etiquetas.ToList());
            }
            catch (Exception ex)
            {
                response = new ListResponse<ETIQUETAS>(false, $"{PadraoRes.ErroAoPesquisar} {ex.GetInnerMostExceptionMessage()}");
            }
            return response;
        }


        /// <summary>
        /// Obtem uma lista de etiquetas que possuem pelo menos um produto
        /// </summary>
        public ListResponse<ETIQUETAS> ListarComProdutos(bool apenasVenda)
        {
            ListResponse<ETIQUETAS> response = null;
            try
            {
                // Keeps non-deleted etiquetas that have at least one product with DESCONTINUADO
                // "N"; an etiqueta whose products are all discontinued is left out.
                var etiquetas = Db.ETIQUETAS.Where(r => r.DATADELETE == null && r.PRODUTOS.Where(p => p.DESCONTINUADO == "N").Count() > 0);
                if(apenasVenda)
                {
                    // apenasVenda further narrows the result to TIPO "P".
                    etiquetas = etiquetas.Where(r => r.TIPO == "P");
                }
                etiquetas = Ordenar(etiquetas);
                response = new ListResponse<ETIQUETAS>(etiquetas.ToList());
            }
            catch (Exception ex)
            {
                response = new ListResponse<ETIQUETAS>(false, $"{PadraoRes.ErroAoPesquisar} {ex.GetInnerMostExceptionMessage()}");
            }
            return response;
        }

        private SingleResponse<bool> VerificarExistencia(EtiquetaViewModel modelo)
        {
            SingleResponse<bool> response = null;
            // Both sides are lowercased, so the check ignores case and "Bebidas" clashes with
            // "bebidas".
            string texto = modelo.Nome.ToLower();
            try
            {
                // Excluding modelo.Codigo lets an edit keep its own name, and a new record has
                // Codigo 0. Rows with DATADELETE are not filtered out here, so they also count as
                // matches.
                var quantidade = Db.ETIQUETAS.Where(r => r.CODIGO != modelo.Codigo && r.DESCRICAO.ToLower() == texto).Count();
                // Model is true when the name is free, meaning no other row matched.
                response = new SingleResponse<bool> { Model = quantidade == 0 };
            }
            catch (Exception ex)
            {
                response = new SingleResponse<bool>(false, ex.GetInnerMostExceptionMessage());
            }
            return response;
        }

        /// <summary>
        /// Realiza a criação ou edição de uma etiqueta
        /// </summary>
        public ExecutionResponse Salvar(EtiquetaViewModel modelo)
        {
            ExecutionResponse response = null;
            ETIQUETAS etiquetaModel = null;
            bool novoRegistro = false;
            // The duplicate check runs before the try. A failed check returns its own error, and a
            // taken name returns JaExisteUmaCategoriaComNome formatted with the name.
            var responseVerifica = VerificarExistencia(modelo);
            if (!responseVerifica.Success)
            {
                return responseVerifica.ToExecutionResponse();
            }
            if (!responseVerifica.Model)
            {
                response = new ExecutionResponse(false, string.Format(EtiquetaServiceRes.JaExisteUmaCategoriaComNome, modelo.Nome));
                return response;
            }
            try
            {
                // Codigo 0 means insert, and any other value loads that row for update. If no row
                // has the code, etiquetaModel is null and the assignment below throws, which the
                // catch reports as a save error.
                if (modelo.Codigo == 0)
                {
                    novoRegistro = true;
                    etiquetaModel = new ETIQUETAS();
                }
                else
                {
                    etiquetaModel = Db.ETIQUETAS.Where(r => r.CODIGO == modelo.Codigo).FirstOrDefault();
                }
                etiquetaModel.DESCRICAO = modelo.Nome;
                etiquetaModel.TIPO = modelo.Tipo;
                // The state is set explicitly, Added for the new entity and Modified for the
                // loaded one, so that SaveChanges writes DESCRICAO and TIPO.
                Db.Entry<ETIQUETAS>(etiquetaModel).State = novoRegistro ? System.Data.Entity.EntityState.Added : System.Data.Entity.EntityState.Modified;
                Db.SaveChanges();
                response = new ExecutionResponse(true, PadraoRes.SalvoComSucesso);
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(false, $"{PadraoRes.ErroAoSalvar} {ex.GetInnerMostExceptionMessage()}");
            }
            return response;
        }

        /// <summary>
        /// Consulta se existe pelo menos um produto ativo em uma categoria
        /// </summary>
        /// <param name="codigoEtiqueta">Código da categoria a ser consultada</param>
        public SingleResponse<bool> VerificarProdutoAtivo(int codigoEtiqueta)
        {
            SingleResponse<bool> response = null;
            bool temAtivo = false;

            try
            {
                // True only if the etiqueta exists and has a product that either has DESCONTINUADO
                // "N" or has any PRODUTODETALHE with no DATADELETE. An unknown code yields false,
                // and the etiqueta's own DATADELETE is not checked.
                temAtivo = Db.ETIQUETAS.Any(e => e.CODIGO == codigoEtiqueta && e.PRODUTOS.Any(p => p.DESCONTINUADO == "N" || p.PRODUTODETALHE.Any(pd => pd.DATADELETE == null)));

                response = new SingleResponse<bool>
                {
                    Model = temAtivo
                };
            }
            catch (Exception ex)
            {
                response = new SingleResponse<bool>(false, $"{PadraoRes.ErroAoPesquisar} {ex.GetInnerMostExceptionMessage()}");
            }

            return response;
        }

        /// <summary>
        /// Executa a exclusão lógica de etiqueta
        /// </summary>
        /// <param name="codigo">Código da etiqueta a ser excluída</param>
        public IExecutionResponse Excluir(int codigo)
        {
            IExecutionResponse response;

            try
            {
                var etiqueta = Db.ETIQUETAS.Where(r => r.CODIGO == codigo).FirstOrDefault();
                // A missing code and an already deleted row both throw here. The catch below logs
                // them and returns the same generic message, so callers cannot tell the cases
                // apart from the response.
                if (etiqueta == null) {
                    throw new DBKeyNotFoundException(codigo);
                }
                if (etiqueta.DATADELETE.HasValue) {
                    throw new RuleValidationException("Categoria já excluída.");
                }
                var repo = new RepositoryFactory(this.Db).CriarDbRepository();

                // The description gets the "* Excluído * " prefix and passes through
                // LadoEsquerdo(50). DATADELETE is then stamped with the server date and time from
                // the repository, which is what the listing filters use to hide the row.
                var novo = $"* Excluído * {etiqueta.DESCRICAO}".LadoEsquerdo(50);
                etiqueta.DESCRICAO = novo;
                etiqueta.DATADELETE = repo.ObterDataHoraServidor();
                Db.Entry(etiqueta).State = EntityState.Modified;
                Db.SaveChanges();
                response = new ExecutionResponse();
            }
            catch (Exception ex)
            {
                // If Logger is null, the exception is only reflected in the returned response.
                Logger?.WriteException(ex);
                response = new ExecutionResponse(false, "Ocorreu um erro ao excluir a categoria.");
            }

            return response;


        }

        #endregion
    }
}
