/*
 * Manages stations stored as ESTACAO rows. It lists the rows not marked deleted, either as full
 * models or as code/name pairs, and it finds a station by name or creates one. Lookups and inserts
 * go through Options.Unit.Estacao, and MapperEstacao turns entities into models. Names are
 * lowercased before both lookup and insert, so matching ignores case and new rows are stored in
 * lowercase. Failures are logged and returned inside the response instead of being thrown.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.Abstractions;
using Consumer.Db;
using Consumer.Db.Firebird;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.CommonObjects.Responses;
using Consumer.Common.Db;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Geral.EstacaoModels;
using Consumer.Services.V20.Geral.Mappers;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Consumer.ServiceAbstractions; 
using CALVONO.Common.Data.EF;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Consumer.Data;
using CALVONO.Common.Data.EF.Patterns;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.CommonObjects.Logging;
using Consumer.Providers.Application;

#endregion
namespace Consumer.Services.V20.Geral
{
    public class EstacaoService : ServiceUnit, IEstacaoService
    {

        #region Private Methods

        /// <summary>
        /// Normalises a station name to lowercase so that "Caixa01" and "CAIXA01" resolve to the
        /// same station. Both the lookup filter and a new row's NOME use this form.
        /// </summary>
        private string FormatarNome(string nomeEstacao)
        {
            return nomeEstacao.ToLower();
        }

        #endregion

        #region Public Methods

        public ListResponse<EstacaoModel> Listar()
        {
            ListResponse<EstacaoModel> response;

            try
            {
                // Only rows whose DATADELETE is null, meaning not marked deleted, are returned,
                // sorted by NOME.
                EFSelectParam<ESTACAO> filtro = new EFSelectParam<ESTACAO>()
                {
                    Filter = r => r.DATADELETE == null,
                    Order = r => r.OrderBy(s => s.NOME)
                };

                var query = Options.Unit.Estacao.Select(filtro);

                List<EstacaoModel> lista = new List<EstacaoModel>();
                EstacaoModel estacao;
                // Each entity is mapped one at a time, so the list keeps the query's NOME order.
                foreach (ESTACAO estacaoItem in query)
                {
                    estacao = MapperEstacao.Map(estacaoItem);
                    lista.Add(estacao);
                }

                response = new ListResponse<EstacaoModel>(lista);
            }
            catch (ResponseException ex)
            {
                // A ResponseException already carries a response, so it is logged as a response
                // and converted to the list type instead of being wrapped as a new error.
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToListResponse<EstacaoModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ListResponse<EstacaoModel>(ex);
            }
            return response;
        }

        public ListResponse<KeyValuePair<short, string>> ListarChaveValor()
        {
            ListResponse<KeyValuePair<short, string>> response;

            try
            {
                // Uses the same filter and order as Listar; only the mapping differs, producing
                // code/name pairs through MapperEstacao.MapKV.
                EFSelectParam<ESTACAO> filtro = new EFSelectParam<ESTACAO>()
                {
                    Filter = r => r.DATADELETE == null,
                    Order = r => r.OrderBy(s => s.NOME)
                };

                var query = Options.Unit.Estacao.Select(filtro);

                List<KeyValuePair<short, string>> lista = new List<KeyValuePair<short, string>>();
                KeyValuePair<short, string> estacao;
                foreach (ESTACAO estacaoItem in query)
                {
                    estacao = MapperEstacao.MapKV(estacaoItem);
                    lista.Add(estacao);
                }

                response = new ListResponse<KeyValuePair<short, string>>(lista);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToListResponse<KeyValuePair<short, string>>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                response = new ListResponse<KeyValuePair<short, string>>(ex);
            }
            return response;
        }

        /// <summary>
        /// Returns the code of the station whose name matches nomeEstacao ignoring case, and
        /// inserts a new station first if none matches. Example: with a stored NOME of "Caixa01",
        /// input "CAIXA01" becomes "caixa01", the lowercased stored name also becomes "caixa01",
        /// and the existing CODIGO is returned. With no match, a row named "caixa01" is added and
        /// the code returned by Add is used.
        /// </summary>
        public SingleResponse<short?> SelecionarOuCadastrar(string nomeEstacao)
        {
            SingleResponse<short?> response = null;
            string nome = FormatarNome(nomeEstacao);

            try
            {
                short codEstacao;
                // The stored name is also lowercased inside the filter, so rows saved in any case
                // still match.
                EFSelectParam<ESTACAO> filtroEstacoes = new EFSelectParam<ESTACAO>()
                {
                    Filter = r => r.NOME.ToLower() == nome
                };
                ESTACAO estacao = Options.Unit.Estacao.FindFirst(filtroEstacoes);

                if (estacao == null)
                {
                    estacao = new ESTACAO()
                    {
                        NOME = nome,
                    };
                    codEstacao = Options.Unit.Estacao.Add(estacao);
                }
                else
                {
                    codEstacao = estacao.CODIGO;
                }

                response = new SingleResponse<short?>(codEstacao);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // Any failure, including one from the lookup, yields an unsuccessful response with
                // the generic save-error message rather than the exception itself.
                response = new SingleResponse<short?>(false, Resources.Services.PadraoRes.ErroAoSalvar);
            }
            return response;
        }

        #endregion  
    }
}
