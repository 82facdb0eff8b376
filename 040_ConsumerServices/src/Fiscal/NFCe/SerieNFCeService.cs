/*
 * Stores and looks up the series assigned to each station name. Name lookups lower-case the input
 * and compare it with the lower-cased stored name. The first time a station asks,
 * RetornarSeriePorEstacao creates a row for it and reads the row back to get its series. Salvar
 * runs Validar first, which rejects a name that another series already uses, and ExcluirAsync
 * finds the row through SelecionarAsync before removing it. Errors come back as failed responses,
 * except in SelecionarAsync, which returns null.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Fiscal.NFCe
{
    public class SerieNFCeService : ServiceContext
    {
        public SerieNFCeService(ILogger logger, string connectionString) : base(logger, connectionString)
        {
        }

        public SerieNFCeService(ILogger logger, CALVONO.Consumer.Data.Context.ConsumerContext context) : base(logger, context)
        {
        }

        public async Task<SERIEPORESTACAONFCE> SelecionarAsync(int serie)
        {
            SERIEPORESTACAONFCE resultado = null;

            try
            {
                // Returns null both when no row has this series and when the query throws, because
                // the exception is discarded.
                resultado = await Db.SERIEPORESTACAONFCE.Where(r => r.SERIE == serie).FirstOrDefaultAsync();
            }
            catch (Exception)
            {
            }

            return resultado;
        }

        public async Task<ListResponse<SERIEPORESTACAONFCE>> PesquisarAsync(string conteudo)
        {
            ListResponse<SERIEPORESTACAONFCE> retorno = null;
            Expression<Func<SERIEPORESTACAONFCE, bool>> filtroPesquisa = null;

            // With null or empty text there is no filter, and every row comes back ordered by
            // series. Otherwise the name must contain the text, or, when the text parses as a
            // short, the series may equal it instead: "12" matches series 12 or any name
            // containing "12", while "Caixa" matches names only.
            if (!string.IsNullOrEmpty(conteudo))
            {
                short serietemp;

                filtroPesquisa = r => r.NOMEESTACAO.Contains(conteudo);

                if (short.TryParse(conteudo, out serietemp))
                {
                    filtroPesquisa = filtroPesquisa.Or(r => r.SERIE == serietemp);
                }
            }

            var query = Db.SERIEPORESTACAONFCE.AsQueryable();

            if (filtroPesquisa != null)
            {
                query = query.Where(filtroPesquisa);
            }

            query = query.OrderBy(r => r.SERIE);

            try
            {
                // The query runs here inside the try, so database errors become a failed response.
                // AsNoTracking keeps the results out of the context's change tracking.
                var model = await query.AsNoTracking().ToListAsync();
                retorno = new ListResponse<SERIEPORESTACAONFCE> { Model = model };
            }
            catch (Exception ex)
            {
                retorno = new ListResponse<SERIEPORESTACAONFCE>(false, "Erro ao pesquisar: " + ex.GetInnerMostExceptionMessage());
            }

            return retorno;
        }

        public SingleResponse<SERIEPORESTACAONFCE> ConsultarPorNome(string nomeEstacao)
        {
            try
            {
                // Only the stored name is lower-cased, so nomeEstacao must already be lower case
                // to match. When several rows share one name, the lowest series wins.
                var model = Db.SERIEPORESTACAONFCE.Where(r => r.NOMEESTACAO.ToLower() == nomeEstacao).OrderBy(r => r.SERIE).Take(1).FirstOrDefault();
                return new SingleResponse<SERIEPORESTACAONFCE>(model);
            }
            catch (Exception ex)
            {
                return new SingleResponse<SERIEPORESTACAONFCE>(ex);
            }
        }

        public SingleResponse<Int16> RetornarSeriePorEstacao(string nomeEstacao)
        {
            SingleResponse<Int16> respRetorno = null;
            // ToLower runs before the try, so a null nomeEstacao throws to the caller instead of
            // producing a failed response.
            string nome = nomeEstacao.ToLower();

            try
            {
                var respSerieEstacao = ConsultarPorNome(nome);

                if(!respSerieEstacao.Success)
                {
                    throw new ResponseException(respSerieEstacao);
                }

                if (respSerieEstacao.Model == null)
                {
                    //Grava a sequencia de serie para ser deixado para sempre gravado na estacao
                    var serieEstacao = new SERIEPORESTACAONFCE() { NOMEESTACAO = nome };
                    // Only the name is set here. The row is then read back by name so that the
                    // series stored for it can be returned.
                    Db.Entry(serieEstacao).State = EntityState.Added;
                    Db.SaveChanges();

                    respSerieEstacao = ConsultarPorNome(nome);
                    respSerieEstacao.ThrowWhenFalse();

                    if (respSerieEstacao.Model == null)
                    {
                        throw new Exception("Não foi possível determinar a série.");
                    }
                }

                respRetorno = new SingleResponse<Int16>() { Model = respSerieEstacao.Model.SERIE };
            }
            catch (ResponseException ex)
            {
                // A failed lookup arrives here as a ResponseException. Its response is logged and
                // returned with the same outcome, converted to an Int16 response.
                Logger?.WriteResponse(ex.Response);

                respRetorno = ex.Response.ToSingleResponse<Int16>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                respRetorno = new SingleResponse<Int16>(ex);
            }

            return respRetorno;
        }

        public IExecutionResponse Validar(SERIEPORESTACAONFCE modelo)
        {
            IExecutionResponse respRetorno = null;

            //VALIDAR SE EXISTE A SERIE PARA O NÓME INFORMADO.
            if (Db.SERIEPORESTACAONFCE.Where(r => r.SERIE != modelo.SERIE && r.NOMEESTACAO.ToLower() == modelo.NOMEESTACAO.ToLower()).Count() > 0)
            {
                respRetorno = new ExecutionResponse(false, "Já existe uma estação cadastrada com o nome " + modelo.NOMEESTACAO + ".");
            }
            else
            {
                respRetorno = new ExecutionResponse();
            }

            return respRetorno;
        }

        public IExecutionResponse Salvar(SERIEPORESTACAONFCE modelo, bool novo)
        {
            IExecutionResponse respRetorno = Validar(modelo);

            if (!respRetorno.Success)
            {
                return respRetorno;
            }

            try
            {
                // novo chooses between inserting the row and marking the whole entity as modified
                // for an update.
                if (novo)
                {
                    Db.SERIEPORESTACAONFCE.Add(modelo);
                }
                else
                {
                    Db.Entry(modelo).State = EntityState.Modified;
                }

                Db.SaveChanges();

                respRetorno = new ExecutionResponse()
                {
                    Message = "Série " + modelo.NOMEESTACAO + " salva com sucesso!"
                };
            }
            catch (Exception ex)
            {
                respRetorno = new ExecutionResponse(false, "Erro ao salvar a série: " + ex.GetInnerMostExceptionMessage());
            }

            return respRetorno;
        }

        public async Task<ExecutionResponse> ExcluirAsync(int serie)
        {
            ExecutionResponse resp;

            var modelo = await SelecionarAsync(serie);

            // A missing row gives a failed response with the series in the message, and nothing is
            // removed.
            if (modelo == null)
            {
                resp = new ExecutionResponse(false, string.Format("Registro {0} não localizado!", serie));

                return resp;
            }

            try
            {
                Db.SERIEPORESTACAONFCE.Remove(modelo);
                Db.SaveChanges();

                resp = new ExecutionResponse()
                {
                    Message = "Item excluido com sucesso!"
                };
            }
            catch (Exception ex)
            {
                resp = new ExecutionResponse(false, "Erro ao excluir a série: " + ex.GetInnerMostExceptionMessage());
            }

            return resp;
        }
    }
}
