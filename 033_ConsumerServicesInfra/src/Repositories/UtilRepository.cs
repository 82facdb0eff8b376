/*
 * Checks that the database answers by running a trivial query, and reports the outcome as a
 * boolean instead of throwing.
 */
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions.Repositories;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common.Data.EF.Patterns.V2;
using System;
using System.Data.Entity;
using System.Linq;

namespace Consumer.Services.Infra.Repositories
{
    public class UtilRepository : EFRepository<DbContext>, IUtilRepository
    {
        public UtilRepository(DbContext context) : base(context)
        {
        }

        public bool TestarConexao(ILogger logger)
        {
            bool retorno = false;
            try
            {
                // rdb$database is Firebird's one-row system table, so the query returns a single
                // timestamp.
                String sql = "select CURRENT_TIMESTAMP from rdb$database;";
                DateTime testeConexao = Db.Database.SqlQuery<DateTime>(sql).FirstOrDefault();
                retorno = true;
            }
            catch (Exception e)
            {
                // Any failure, whether in connecting or in the query, is logged when a logger was
                // passed and leaves retorno false.
                logger?.WriteException(e);
            }

            return retorno;
        }
    }
}
