/*
 * Reads and writes NFESERIE rows through the Db context from ServiceContext, which is built from
 * either a connection string or an existing ConsumerContext. Salvar runs Validar first, and
 * Excluir loads the row with Selecionar and then removes it through the same context. Most methods
 * turn exceptions into response objects with a message; Selecionar returns null instead, and
 * Validar lets exceptions propagate.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.Fiscal.NFe
{
    public class SerieNFeService : ServiceContext
    {
        public SerieNFeService(ILogger logger, string connectionString) : base(logger, connectionString) { }
        public SerieNFeService(ILogger logger, ConsumerContext context) : base(logger, context) { }

        /// <summary>
        /// Returns the first row whose CODIGO equals codigo, or null. A failed query also yields
        /// null, so callers cannot tell the two cases apart.
        /// </summary>
        public NFESERIE Selecionar(int codigo)
        {
            NFESERIE modelo = null;
            try
            {
                modelo = Db.NFESERIE.Where(r => r.CODIGO == codigo).FirstOrDefault();
            }
            catch (Exception)
            {

            }
            return modelo;
        }

        public async Task<ListResponse<NFESERIE>> PesquisarAsync(string conteudo)
        {
            ListResponse<NFESERIE> response = null;

            System.Linq.Expressions.Expression<Func<NFESERIE, bool>> filtro = null;
            // Null or empty text means no filter, so every row comes back ordered by CODIGO.
            if (!string.IsNullOrEmpty(conteudo))
            {
                short codigotemp;
                filtro = r => r.NOMEESTACAO.Contains(conteudo);
                // Text that parses as a short also matches by code: "12" finds names containing
                // "12" or CODIGO 12, while "abc" searches names only.
                if (short.TryParse(conteudo, out codigotemp))
                {
                    filtro = filtro.Or(r => r.CODIGO == codigotemp);
                }
            }

            var query = Db.NFESERIE.AsQueryable();
            if (filtro != null)
            {
                query = query.Where(filtro);
            }
            query = query.OrderBy(r => r.CODIGO);

            try
            {
                // The query runs here, inside the try, so database errors become a failed
                // ListResponse; the returned entities are not tracked by the context.
                var lista = await query.AsNoTracking().ToListAsync();
                response = new ListResponse<NFESERIE>() { Model = lista };
            }
            catch (Exception e)
            {
                response = new ListResponse<NFESERIE>(false, $"Erro ao pesquisar: {e.GetInnerMostExceptionMessage()}");
            }

            return response;
        }

        public SingleResponse<short> RetornarSeriePorEstacao(string nomeEstacao)
        {
            SingleResponse<short> response = null;
            // Lowercasing happens outside the try, so a null name throws instead of returning a
            // failed response.
            var nomeEstacaoMinuscula = nomeEstacao.ToLower();
            try
            {
                var serie = Db.NFESERIE.Where(r => r.NOMEESTACAO.ToLower() == nomeEstacaoMinuscula).FirstOrDefault();

                if (serie == null)
                {
                    // A missing station is inserted under its lowercased name with CODIGO 0. The
                    // code returned is whatever CODIGO holds after SaveChanges.
                    serie = new NFESERIE() { CODIGO = 0, NOMEESTACAO = nomeEstacaoMinuscula };
                    Db.Entry(serie).State = EntityState.Added;
                    Db.SaveChanges();
                }

                response = new SingleResponse<short>() { Model = serie.CODIGO };
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                response = new SingleResponse<short>(e);
            }
            return response;
        }

        /// <summary>
        /// Fails when a row with a different CODIGO has the same name, ignoring case. The row's own
        /// name is excluded, so re-saving an unchanged row passes; database errors are not caught
        /// here.
        /// </summary>
        public IExecutionResponse Validar(NFESERIE modelo)
        {
            IExecutionResponse response = null;

            if (Db.NFESERIE.Where(r => r.CODIGO != modelo.CODIGO && r.NOMEESTACAO.ToLower() == modelo.NOMEESTACAO.ToLower()).Count() > 0)
            {
                response = new ExecutionResponse(false, $"Já existe uma estação cadastrada com o nome {modelo.NOMEESTACAO}.");
            }
            else
            {
                response = new ExecutionResponse();
            }

            return response;
        }

        public IExecutionResponse Salvar(NFESERIE modelo, bool novo)
        {
            // Validation runs before the try, so its exceptions reach the caller, and nothing is
            // saved when the name is a duplicate.
            IExecutionResponse exeResponse = Validar(modelo);
            if (!exeResponse.Success)
            {
                return exeResponse;
            }
            try
            {
                if (novo)
                {
                    this.Db.NFESERIE.Add(modelo);
                }
                else
                {
                    // Existing rows are attached and marked Modified, so all of their columns are
                    // written.
                    this.Db.Entry(modelo).State = EntityState.Modified;
                }
                this.Db.SaveChanges();
                exeResponse = new ExecutionResponse() { Message = $"Série {modelo.NOMEESTACAO} salva com sucesso!" };
            }
            catch (Exception e)
            {
                exeResponse = new ExecutionResponse(false, $"Erro ao salvar a série: {e.GetInnerMostExceptionMessage()}");
            }
            return exeResponse; ;
        }

        public ExecutionResponse Excluir(int serie)
        {
            ExecutionResponse response;
            // A missing row and a failed lookup both end here with the not-found message.
            var modelo = this.Selecionar(serie);
            if (modelo == null)
            {
                response = new ExecutionResponse(false, $"Registro {serie} não localizado!");
                return response;
            }
            try
            {
                this.Db.NFESERIE.Remove(modelo);
                this.Db.SaveChanges();
                response = new ExecutionResponse() { Message = "Item excluido com sucesso!" };
            }
            catch (Exception e)
            {
                response = new ExecutionResponse(false, $"Erro ao excluir a série: {e.GetInnerMostExceptionMessage()}");
            }
            return response;
        }
    }
}
