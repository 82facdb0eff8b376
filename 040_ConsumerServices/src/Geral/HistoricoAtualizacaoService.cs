/*
 * Tracks which update scripts are already recorded by keeping one HISTORICOATUALIZACAO row per
 * script resource name. SelecionarInexistentes narrows a list of available ScriptVersion items
 * down to those that have no row yet. Adicionar records a script, stamped with the database
 * server's clock. Adicionar needs srvDb, which is created only in Inicializar.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Consumer.Data.Context;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.Geral
{
    public class HistoricoAtualizacaoService : ServiceContext
    {
        #region Services

        private DbService srvDb;

        #endregion Services

        public HistoricoAtualizacaoService(ILogger logger, string connectionString) : base(logger, connectionString)
        { }

        public HistoricoAtualizacaoService(ILogger logger, ConsumerContext context) : base(logger, context)
        { }

        public override void Inicializar()
        {
            srvDb = new DbService(Logger, Db);
        }

        /// <summary>
        /// Stores NomeResource together with the version text; for example, Version 2.1.0 becomes
        /// "2.1.0" in NOMEARQUIVO. A null Versao throws inside the try and produces an error
        /// response.
        /// </summary>
        public ExecutionResponse Adicionar(ScriptVersion modelo)
        {
            ExecutionResponse response = null;
            try
            {
                var historico = new CALVONO.Consumer.Data.Entities.HISTORICOATUALIZACAO()
                {
                    INSERIDOEM = srvDb.ObterDataHoraServidor(),
                    NOMERECURSO = modelo.NomeResource,
                    NOMEARQUIVO = modelo.Versao.ToString()
                };

                Db.HISTORICOATUALIZACAO.Add(historico);
                Db.SaveChanges();
                response = new ExecutionResponse();
            }
            catch (Exception ex)
            {
                response = new ExecutionResponse(ex, Resources.Services.PadraoRes.ErroAoSalvar);
            }
            return response;
        }

        /// <summary>
        /// Checks each item with its own query and matches by resource name only, so a script whose
        /// name is already recorded counts as present whatever its version.
        /// </summary>
        public ListResponse<ScriptVersion> SelecionarInexistentes(IEnumerable<ScriptVersion> disponiveis)
        {
            ListResponse<ScriptVersion> response = null;
            try
            {
                var retorno = new List<ScriptVersion>();
                foreach (var item in disponiveis)
                {
                    Logger?.WriteInfo(item.NomeResource);
                    // Tenta localizar o recurso no histórico de atualização
                    if (!Db.HISTORICOATUALIZACAO.Any(r => r.NOMERECURSO == item.NomeResource))
                    {
                        retorno.Add(item);
                    }
                }
                response = new ListResponse<ScriptVersion>(retorno);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // When the inner error message contains "Table unknown", the whole input list is
                // returned as pending instead of an error response.
                if ((ex.InnerException != null) &&
                    (ex.InnerException.Message.Contains("Table unknown")) // Comportamento nao esperado na Classe Desktop
                    )
                {
                    response = new ListResponse<ScriptVersion>(disponiveis);
                }
                else
                {
                    response = new ListResponse<ScriptVersion>(ex);
                }
            }
            return response;
        }
    }

    /// <summary>
    /// Names an update script resource and its version; the name is the key compared against the
    /// history table.
    /// </summary>
    public class ScriptVersion
    {
        public string NomeResource { get; set; }
        public Version Versao { get; set; }
    }
}
