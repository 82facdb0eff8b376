/*
 * Reads the Firebird server's current timestamp with raw SQL through the EF context; rdb$database
 * holds exactly one row, so First yields that single value.
 */
using System;
using System.Linq;
using CALVONO.Consumer.Data.Context;

namespace CALVONO.Consumer.Data.CustomQueries.Geral
{
    public class Queries
    {
        private readonly ConsumerContext db;

        public Queries(ConsumerContext db)
        {
            this.db = db;
        }

        /// <summary>
        /// Data e hora do servidor Firebird.
        /// </summary>
        public DateTime ObterDataHoraServidor()
        {
            return db.Database.SqlQuery<DateTime>("select CURRENT_TIMESTAMP from rdb$database").First();
        }
    }
}
