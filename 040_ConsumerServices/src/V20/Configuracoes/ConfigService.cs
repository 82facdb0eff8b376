/*
 * Updates single columns of the global CONFIG record. Each of the three column setters opens its
 * own ConsumerContext from the configured connection string, changes the first CONFIG row,
 * validates it and calls SaveChanges; the context is disposed when its using block ends. When no
 * CONFIG row exists, DBKeyNotFoundException is raised instead of a row being created. The
 * product-import flag takes a different path, through the command unit rather than the context.
 * Every method returns a response instead of throwing.
 */
using System;
using Consumer.Common.Db;
using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using System.Linq;
using System.Data.Entity;

namespace Consumer.Services.V20.Configuracoes
{
    public class ConfigService : ServiceUnit, IConfigService
    {
        #region Métodos de Salvar Config

        /// <summary>
        /// Salvar Token65
        /// </summary>
        public IExecutionResponse SalvarToken65(string valor)
        {
            try
            {
                // A fresh context per call means this change is saved on its own, independent of
                // the repositories reached through Options.Unit.
                using (var db = new CALVONO.Consumer.Data.Context.ConsumerContext(Options.DbSettings.ConnectionString))
                {
                    // Only the first row returned is read and changed; no filter or ordering is
                    // applied to the query.
                    var config = db.CONFIG.FirstOrDefault();
                    if (config == null)
                        throw new DBKeyNotFoundException();

                    config.TOKEN65 = valor;
                    // Validation sits between the assignment and SaveChanges, so the value is
                    // checked before anything is written.
                    config.GetValidationResponse().ThrowWhenFalse();
                    db.SaveChanges();
                }
                return new ExecutionResponse(true, PadraoRes.SalvoComSucesso);
            }
            catch (ResponseException ex)
            {
                // A ResponseException already carries a ready response, which is logged and
                // returned as it is. The value being saved is logged with it for context.
                Logger?.WriteResponse(ex.Response);
                Logger?.WriteInfo($"Identificador: '{valor}'");
                return ex.Response.ToExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, Acao.Salvar);
                Logger?.WriteInfo($"Identificador: '{valor}'");
                return new ExecutionResponse(ex, PadraoRes.ErroAoSalvar);
            }
        }

        /// <summary>
        /// Salvar cod cliente gestor
        /// </summary>
        public IExecutionResponse SalvarClienteGestor(int? codClienteGestor)
        {
            try
            {
                using (var db = new CALVONO.Consumer.Data.Context.ConsumerContext(Options.DbSettings.ConnectionString))
                {
                    var config = db.CONFIG.FirstOrDefault();
                    if (config == null)
                        throw new DBKeyNotFoundException();

                    // Null is accepted, because the parameter is int?, and is assigned to the
                    // column unchanged.
                    config.CODIGOCLIENTEGESTOR = codClienteGestor;
                    config.GetValidationResponse().ThrowWhenFalse();
                    db.SaveChanges();
                }
                return new ExecutionResponse(true, PadraoRes.SalvoComSucesso);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, Acao.Salvar);
                return new ExecutionResponse(ex, PadraoRes.ErroAoSalvar);
            }
        }

        /// <summary>
        /// Salvar computador gestor
        /// </summary>
        public IExecutionResponse SalvarComputadorGestor(int? codCompGestor)
        {
            try
            {
                using (var db = new CALVONO.Consumer.Data.Context.ConsumerContext(Options.DbSettings.ConnectionString))
                {
                    var config = db.CONFIG.FirstOrDefault();
                    if (config == null)
                        throw new DBKeyNotFoundException();

                    config.CODIGOCOMPUTADORGESTOR = codCompGestor;
                    config.GetValidationResponse().ThrowWhenFalse();
                    db.SaveChanges();
                }
                return new ExecutionResponse(true, PadraoRes.SalvoComSucesso);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                return ex.Response.ToExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, Acao.Salvar);
                return new ExecutionResponse(ex, PadraoRes.ErroAoSalvar);
            }
        }

        /// <summary>
        /// Salvar Importar Produtos
        /// </summary>
        public IExecutionResponse SalvarImportarProduto(bool valor)
        {
            try
            {
                // Unlike the other setters, this uses no context, no validation and no
                // ResponseException handling. Any failure is reported as a generic save error.
                Options.CmdUnit.ConfigCmd.ImportarProdutos(valor);
                return new ExecutionResponse(true, PadraoRes.SalvoComSucesso);
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, Acao.Salvar);
                return new ExecutionResponse(ex, PadraoRes.ErroAoSalvar);
            }
        }

        #endregion
    }
}
