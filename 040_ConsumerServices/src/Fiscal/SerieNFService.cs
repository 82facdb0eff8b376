/*
 * Manages fiscal document series records in the NFSERIE table, each holding a series and a running
 * number for one fiscal model and station, through the Db context inherited from ServiceContext.
 * SelecionarOuCadastrar finds the record for a model and station pair or creates a default one
 * with series 1 and number 0, and both RetornarSeriePorEstacao and RetornarNumeroNFPorEstacao
 * build on it. Salvar runs Validar and then ValidarSerie before it adds or updates a record. Most
 * methods report failures as response objects, while Selecionar and SelecionarOuCadastrar swallow
 * exceptions and can return null.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Consumer.Services.Fiscal
{
    public class SerieNFService : ServiceContext
    {
        /// <summary>
        /// Static, so one lock is shared by every instance in the process; only
        /// RetornarNumeroNFPorEstacao takes it.
        /// </summary>
        private static readonly object numeroLock = new object();

        public SerieNFService(ILogger logger, string connectionString)
            : base(logger, connectionString)
        {
        }

        public SerieNFService(ILogger logger, ConsumerContext context)
            : base(logger, context)
        {
        }

        /// <summary>
        /// Returns the first record whose CODIGO matches, or null when none matches or the query
        /// throws.
        /// </summary>
        public NFSERIE Selecionar(int codigo)
        {
            NFSERIE retorno = null;

            try
            {
                retorno = Db.NFSERIE
                    .Where(r => r.CODIGO == codigo)
                    .FirstOrDefault();
            }
            catch (Exception)
            {
            }

            return retorno;
        }

        /// <summary>
        /// Creates and saves a default record only when no row matches the pair, so later calls for
        /// the same model and station find that stored row instead of adding another.
        /// </summary>
        public NFSERIE SelecionarOuCadastrar(short ModeloDocFiscal, short CodEstacao)
        {
            NFSERIE retorno = null;

            try
            {
                retorno = Db.NFSERIE
                    .Where(r => r.MODELODOCUMENTOFISCAL == ModeloDocFiscal && r.CODIGOESTACAO == CodEstacao)
                    .FirstOrDefault();

                if(retorno == null)
                {                    
                    retorno = new NFSERIE()
                    {
                        CODIGO = 0,
                        CODIGOESTACAO = CodEstacao,
                        MODELODOCUMENTOFISCAL = ModeloDocFiscal,
                        SERIE = 1,
                        NUMERO = 0
                    };
                    Db.Entry(retorno).State = EntityState.Added;
                    Db.SaveChanges();
                }
            }
            catch (Exception)
            {
            }

            return retorno;
        }

        /// <summary>
        /// AsNoTracking means the returned entities, with their ESTACAO loaded, are not tracked by
        /// Db. A failure gives an unsuccessful ListResponse carrying the innermost exception
        /// message.
        /// </summary>
        public async Task<ListResponse<NFSERIE>> PesquisarAsync()
        {
            ListResponse<NFSERIE> retorno = null;

            try
            {
                var items = await Db.NFSERIE
                    .Include(s => s.ESTACAO)
                    .AsNoTracking()
                    .ToListAsync();

                retorno = new ListResponse<NFSERIE>
                {
                    Model = items
                };
            }
            catch (Exception ex)
            {
                retorno = new ListResponse<NFSERIE>(false, $"Erro ao pesquisar: {ex.GetInnerMostExceptionMessage()}");
            }

            return retorno;
        }

        /// <summary>
        /// SelecionarOuCadastrar catches its own exceptions, so a failed lookup usually gives a
        /// response whose Model is null rather than reaching the catch below.
        /// </summary>
        public SingleResponse<NFSERIE> RetornarSeriePorEstacao(short ModeloDocFiscal, short CodEstacao)
        {
            SingleResponse<NFSERIE> retorno = null;

            try
            {
                NFSERIE nfserie = SelecionarOuCadastrar(ModeloDocFiscal, CodEstacao);                

                retorno = new SingleResponse<NFSERIE>()
                {
                    Model = nfserie
                };
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                retorno = new SingleResponse<NFSERIE>(ex);
            }

            return retorno;
        }

        /// <summary>
        /// The saved value is the returned one: a stored NUMERO of 41 is saved and returned as 42.
        /// </summary>
        public SingleResponse<NFSERIE> RetornarNumeroNFPorEstacao(short ModeloDocFiscal, short CodEstacao)
        {
            SingleResponse<NFSERIE> retorno = null;

            try
            {
                // If SelecionarOuCadastrar returned null, Db.Entry below throws. The catch below
                // turns that into an error response.
                NFSERIE nfserie;

                // Read, increment and save run under one lock, and the record is reloaded from the
                // store first, so two calls in this process cannot return the same number. The
                // first call for a new station returns 1, because the default record starts at 0.
                lock (numeroLock)
                {
                    nfserie = SelecionarOuCadastrar(ModeloDocFiscal, CodEstacao);
                    Db.Entry(nfserie).Reload();

                    nfserie.NUMERO = nfserie.NUMERO + 1;

                    Db.Entry(nfserie).State = EntityState.Modified;
                    Db.SaveChanges();
                }

                retorno = new SingleResponse<NFSERIE>()
                {
                    Model = nfserie
                };                
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                retorno = new SingleResponse<NFSERIE>(ex);
            }

            return retorno;
        }

        /// <summary>
        /// Excluding the record's own CODIGO lets an update pass. A record with CODIGO 5 for model
        /// 65 and station 2 passes when it checks against itself, while a new record for the same
        /// pair fails because row 5 matches. The query is outside any try, so database errors reach
        /// the caller.
        /// </summary>
        public IExecutionResponse Validar(NFSERIE modelo)
        {
            IExecutionResponse retorno = null;

            ///Verifica se já existe cadastro para a estação                        
            if (Db.NFSERIE.Where(r => r.CODIGO != modelo.CODIGO && r.MODELODOCUMENTOFISCAL == modelo.MODELODOCUMENTOFISCAL && r.CODIGOESTACAO == modelo.CODIGOESTACAO).Count() > 0)
            {
                retorno = new ExecutionResponse(false, "Estação já cadastrada para esse modelo fiscal");
                return retorno;
            }
            else
            {
                retorno = new ExecutionResponse();
            }

            return retorno;
        }

        /// <summary>
        /// Same check for the series number, which makes a series unique within a fiscal model
        /// across all stations.
        /// </summary>
        public IExecutionResponse ValidarSerie(NFSERIE modelo)
        {
            IExecutionResponse retorno = null;

            ///Verifica se a série já está cadastrada para o modelo fiscal
            if (Db.NFSERIE.Where(r => r.CODIGO != modelo.CODIGO && r.MODELODOCUMENTOFISCAL == modelo.MODELODOCUMENTOFISCAL && r.SERIE == modelo.SERIE).Count() > 0)
            {
                retorno = new ExecutionResponse(false, "Série já cadastrada em outra estação");
                return retorno;
            }
            else
            {
                retorno = new ExecutionResponse();
            }

            return retorno;
        }

        /// <summary>
        /// Stops at the first failing check, so a station conflict is reported before any series
        /// conflict. novo picks Added for an insert or Modified, which writes every property of
        /// modelo back to its row.
        /// </summary>
        public IExecutionResponse Salvar(NFSERIE modelo, bool novo)
        {
            IExecutionResponse retorno = Validar(modelo);
            if (!retorno.Success)
            {
                return retorno;
            }

            retorno = ValidarSerie(modelo);
            if (!retorno.Success)
            {
                return retorno;
            }

            try
            {
                if (novo)
                {
                    Db.Entry(modelo).State = EntityState.Added;
                }
                else
                {
                    Db.Entry(modelo).State = EntityState.Modified;
                }

                Db.SaveChanges();
                retorno = new ExecutionResponse { Message = "Série salva com sucesso!" };
            }
            catch (Exception ex)
            {
                retorno = new ExecutionResponse(false, $"Erro ao salvar a série: {ex.GetInnerMostExceptionMessage()}");
            }

            return retorno;
        }

        public ExecutionResponse Excluir(int codigo)
        {
            ExecutionResponse retorno;

            // Selecionar returns an entity tracked by Db, which Remove needs; a null result, from
            // either a missing row or a failed query, is reported as not found.
            var model = Selecionar(codigo);

            if (model == null)
            {
                retorno = new ExecutionResponse(false, "Registro não localizado!");

                return retorno;
            }

            try
            {
                Db.NFSERIE.Remove(model);
                Db.SaveChanges();

                retorno = new ExecutionResponse { Message = "Item excluido com sucesso!" };
            }
            catch (Exception ex)
            {
                retorno = new ExecutionResponse(false, $"Erro ao excluir a série: {ex.GetInnerMostExceptionMessage()}");
            }

            return retorno;
        }
    }
}
