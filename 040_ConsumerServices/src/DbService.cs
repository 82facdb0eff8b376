/*
 * Reads the current date and time from the database server through the ConsumerContext inherited
 * from ServiceContext, and falls back to the local clock when the query throws.
 */
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Consumer.Data.Context;
using System;
using System.Linq;

namespace Consumer.Services
{
    public class DbService : ServiceContext
    {
        public DbService(ILogger logger, string connectionString) : base(logger, connectionString) { }

        public DbService(ILogger logger, ConsumerContext context) : base(logger, context) { }

        public DateTime ObterDataHoraServidor()
        {
            try
            {
                var sql = "SELECT CURRENT_TIMESTAMP as DataHora FROM Config;";
                // The query yields one row per Config row, so with Config empty FirstOrDefault
                // returns default(DateTime), not the local time.
                return this.Db.Database.SqlQuery<DateTime>(sql).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger?.WriteError(ex, "Ocorreu um erro ao obter a data/hora do servidor.");
            }
            return DateTime.Now;
        }

    }
}
