/*
 * Manages ESTACAO records: lookup by code or by case-insensitive name, search, insert or update
 * with a unique-name check, and soft delete. Every read goes through origem, which drops rows that
 * have DATADELETE set, so Excluir hides a record from all later lookups and frees its name for
 * reuse. Salvar runs Validar, which looks the name up through Selecionar, before writing anything.
 * SelecionarOuCadastrar chains Selecionar, Salvar and a second Selecionar to return the stored row
 * together with its code. Query errors in Selecionar yield null rather than an exception.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Data.Entity;
using System.Linq;

namespace Consumer.Services.Geral
{
    public class EstacaoService : ServiceContext
    {
        #region Construtores...

        public EstacaoService(ILogger logger, string connectionString) : base(logger, connectionString)
        { }

        public EstacaoService(ILogger logger, ConsumerContext context) : base(logger, context)
        { }

        public EstacaoService()
        { }

        #endregion Construtores...

        #region Propriedades...

        /// <summary>
        /// The base query for every read in this class; soft-deleted rows, those with DATADELETE
        /// set, never appear in it.
        /// </summary>
        private IQueryable<ESTACAO> origem
        {
            get
            {
                return Db.ESTACAO.Where(r => r.DATADELETE == null);
            }
        }

        #endregion Propriedades...

        /// <summary>
        /// Lowercases the name. A null name throws here, and in Selecionar(string) and
        /// SelecionarOuCadastrar this call runs before their try blocks, so callers must pass a
        /// non-null name.
        /// </summary>
        private string FormatarNome(string nomeEstacao)
        {
            return nomeEstacao.ToLower();
        }

        #region Selecionar...

        /// <summary>
        /// Returns the non-deleted station with this code, or null both when no row matches and
        /// when the query throws.
        /// </summary>
        public ESTACAO Selecionar(short codigo)
        {
            ESTACAO estacao = null;

            try
            {
                estacao = origem.Where(r => r.CODIGO == codigo).FirstOrDefault();
            }
            catch (Exception)
            {
                // ignora
            }
            return estacao;
        }

        /// <summary>
        /// Matches case-insensitively by lowering both sides, so "Caixa1" finds a stored "caixa1".
        /// Query errors are swallowed and give null.
        /// </summary>
        public ESTACAO Selecionar(string estacao)
        {
            ESTACAO response = null;
            var nome = FormatarNome(estacao);
            try
            {
                response = origem.Where(r => r.NOME.ToLower() == nome).FirstOrDefault();
            }
            catch (Exception)
            {
                // ignora
            }
            return response;
        }

        /// <summary>
        /// Returns the existing station for the name, or inserts a new one and reads it back.
        /// </summary>
        public SingleResponse<ESTACAO> SelecionarOuCadastrar(string estacao)
        {
            SingleResponse<ESTACAO> response = null;
            var nome = FormatarNome(estacao);
            var modelo = Selecionar(estacao);
            try
            {
                // Se nao localizar a estacao, cadastra um novo registro
                if (modelo == null)
                {
                    // CODIGO 0 makes Salvar take the insert branch; the name passed here is
                    // already lowercased.
                    modelo = new ESTACAO()
                    {
                        CODIGO = 0, // Zero para inserir...
                        NOME = nome
                    };
                    // Salvar returns no Model, so the row is read again below to obtain its
                    // generated code; a failed save keeps Salvar's unsuccessful response.
                    response = Salvar(modelo);

                    // Apos o salvamento, seleciona a informacao salva para ter o codigo
                    modelo = Selecionar(estacao);
                    response.Model = modelo;
                }
                else
                {
                    response = new SingleResponse<ESTACAO>(modelo);
                }
            }
            catch (Exception ex)
            {
                response = new SingleResponse<ESTACAO>(false, String.Format("{0}{1}{2}", PadraoRes.ErroAoSalvar, Environment.NewLine, ex.GetInnerMostExceptionMessage()));
            }
            return response;
        }

        #endregion Selecionar...

        #region Pesquisar...

        /// <summary>
        /// An empty or null conteudo returns every non-deleted station. Otherwise it matches names
        /// containing the text and, when the text parses as a short, also matches the code.
        /// Example: "12" matches code 12 or any name containing "12", while "70000" overflows short
        /// and searches by name only. Results are ordered by CODIGO.
        /// </summary>
        public ListResponse<ESTACAO> Pesquisar(string conteudo)
        {
            ListResponse<ESTACAO> response = null;

            System.Linq.Expressions.Expression<Func<ESTACAO, bool>> filtro = null;
            if (!String.IsNullOrEmpty(conteudo))
            {
                filtro = r => (r.NOME.Contains(conteudo));

                short codigotemp;
                if (short.TryParse(conteudo, out codigotemp))
                {
                    filtro = filtro.Or(r => (r.CODIGO == codigotemp));
                }
            }
            var query = origem;
            if (filtro != null)
            {
                query = query.Where(filtro);
            }
            query = query.OrderBy(r => r.CODIGO);

            try
            {
                // With AsNoTracking the context does not track these entities; saving one later
                // works through Salvar, which attaches it with an explicit state.
                var modelos = query.AsNoTracking().ToList();
                response = new ListResponse<ESTACAO>
                {
                    Model = modelos
                };
            }
            catch (Exception ex)
            {
                response = new ListResponse<ESTACAO>(false, String.Format("{0}{1}{2}", PadraoRes.ErroAoPesquisar, Environment.NewLine, ex.GetInnerMostExceptionMessage()));
            }
            return response;
        }

        #endregion  Pesquisar...

        #region Salvar..

        /// <summary>
        /// Fails when another non-deleted station has the same name, ignoring case. Example: with
        /// code 3 stored as "caixa1", saving code 0 as "CAIXA1" fails, while saving code 3 under
        /// that name passes because it is the same record.
        /// </summary>
        public ExecutionResponse Validar(ESTACAO modelo)
        {
            ExecutionResponse response = null;

            var existe = Selecionar(modelo.NOME);
            if (existe != null && existe.CODIGO != modelo.CODIGO)
            {
                response = new ExecutionResponse(false, string.Format(EstacaoServiceRes.JaExisteCadastrado, modelo.NOME));
            }
            else
            {
                response = new ExecutionResponse();
            }

            return response;
        }

        public SingleResponse<ESTACAO> Salvar(ESTACAO modelo)
        {
            SingleResponse<ESTACAO> response = null;

            var validate = Validar(modelo);
            if (!validate.Success)
            {
                response = validate.ToSingleResponse<ESTACAO>();
                return response;
            }

            try
            {
                // CODIGO 0 means a new row. Only inserts lowercase the name and stamp DATAINSERT;
                // updates keep the name exactly as given.
                if (modelo.CODIGO == 0)
                {
                    modelo.NOME = FormatarNome(modelo.NOME);
                    modelo.DATAINSERT = DateTime.Now;
                    Db.Entry(modelo).State = EntityState.Added;
                }
                else
                {
                    Db.Entry(modelo).State = EntityState.Modified;
                }
                Db.SaveChanges();
                response = new SingleResponse<ESTACAO>(true, string.Format(PadraoRes.SalvoComSucessoInfo, modelo.NOME));
            }
            catch (Exception ex)
            {
                response = new SingleResponse<ESTACAO>(false, String.Format("{0}{1}{2}", PadraoRes.ErroAoSalvar, Environment.NewLine, ex.GetInnerMostExceptionMessage()));
            }
            return response;
        }

        #endregion Salvar...

        #region Excluir...

        /// <summary>
        /// Soft delete: sets DATADELETE and saves, so origem hides the row from then on. The entity
        /// is attached as Modified, which makes Entity Framework write all of its fields.
        /// </summary>
        public ExecutionResponse Excluir(ESTACAO modelo)
        {
            ExecutionResponse response = null;

            try
            {
                modelo.DATADELETE = DateTime.Now;
                Db.Entry(modelo).State = EntityState.Modified;
                Db.SaveChanges();
                response = new ExecutionResponse
                {
                    Message = PadraoRes.ExcluidoComSucesso
                };
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(false, String.Format("{0}{1}{2}", PadraoRes.ErroAoExcluir, Environment.NewLine, ex.GetInnerMostExceptionMessage()));
            }
            return response;
        }

        /// <summary>
        /// Looks the code up among non-deleted rows first, so an unknown code or one already
        /// deleted gives a not-found response.
        /// </summary>
        public ExecutionResponse Excluir(short codigo)
        {
            ESTACAO modelo = Selecionar(codigo);
            if (modelo == null)
            {
                return new ExecutionResponse(false, string.Format(PadraoRes.NaoLocalizado, codigo));
            }
            return this.Excluir(modelo);
        }

        #endregion Excluir..
    }
}
