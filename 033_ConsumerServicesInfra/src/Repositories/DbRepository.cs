/*
 * Runs raw SQL against Firebird system tables (rdb$database, RDB$CONFIG) to read the server's
 * clock, engine version and ServerMode. It works on a plain DbContext rather than ConsumerContext,
 * and the three methods handle failure in three different ways.
 */
using CALVONO.Common.Data.EF.Patterns.V2;
using System;
using System.Data.Entity;
using System.Linq;
using Consumer.ServiceAbstractions.Repositories;

namespace Consumer.Services.Infra.Repositories
{
    public class DbRepository : EFRepository<DbContext>, IDbRepository
    {
        public DbRepository(DbContext context) : base(context)
        {
        }

        /// <summary>
        /// On any query error this returns the local machine clock instead. Callers cannot tell a
        /// server time from a local fallback.
        /// </summary>
        public DateTime ObterDataHoraServidor()
        {
            DateTime dataHoraServidor;
            try
            {
                string sqlQry = "select CURRENT_TIMESTAMP as DataHora from rdb$database;";
                dataHoraServidor = Db.Database.SqlQuery<DateTime>(sqlQry)
                                        .FirstOrDefault();
            }
            catch (Exception)
            {
                dataHoraServidor = DateTime.Now;
            }
            return dataHoraServidor;
        }

        public Version ObterVersaoServidor()
        {
            Version versao;
            try
            {
                string sqlQry = "select rdb$get_context('SYSTEM', 'ENGINE_VERSION') as Version from rdb$database;";
                // A null or unparsable ENGINE_VERSION string makes TryParse fail, which raises
                // InvalidCastException. The catch below rethrows every exception unchanged.
                if (!Version.TryParse(Db.Database.SqlQuery<string>(sqlQry).FirstOrDefault(), out versao))
                    throw new InvalidCastException("Não foi possível determinar a versão do Gerenciador de Banco de Dados");
            }
            catch (Exception)
            {
                throw;
            }
            return versao;
        }

        public string ObterServerMode()
        {
            string serverMode;
            try
            {
                // FirstOrDefault yields null when no ServerMode row exists.
                string sqlQry = "SELECT FIRST 1 RDB$CONFIG_VALUE as ServerMode FROM RDB$CONFIG WHERE RDB$CONFIG_NAME = 'ServerMode';";
                serverMode = Db.Database.SqlQuery<string>(sqlQry).FirstOrDefault();
            }
            catch (Exception)
            {
                // Any failure, including a connection error, is replaced by this exception, and
                // the original exception is not kept as its inner exception.
                throw new InvalidCastException("Não foi possível determinar o ServerMode do Gerenciador de Banco de Dados");
            }

            return serverMode;
        }
    }
}
