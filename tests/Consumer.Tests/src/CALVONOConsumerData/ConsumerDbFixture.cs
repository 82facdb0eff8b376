/*
 * xUnit creates one instance for the ConsumerDb collection. It checks the Firebird system table
 * for PEDIDOS and, only if that table is missing, runs Consumer.sql from the output folder to
 * build the schema.
 */
using System;
using System.IO;
using System.Linq;
using CALVONO.Consumer.Data.Context;
using Consumer.Db.Firebird.Scripts;
using Xunit;

namespace Consumer.Tests.Data
{
    /// <summary>
    /// Banco de teste no Firebird local (CONSUMER_TEST_DB, criado vazio por tests/run); o esquema vem
    /// do script do data layer, executado pelo FbScriptManager.
    /// </summary>
    public class ConsumerDbFixture
    {
        /// <summary>
        /// The CONSUMER_TEST_DB variable overrides the local default.
        /// </summary>
        public string ConnectionString { get; } = Environment.GetEnvironmentVariable("CONSUMER_TEST_DB")
            ?? "DataSource=127.0.0.1;Port=3050;Database=/var/lib/firebird/3.0/data/consumer_tests.fdb;User=SYSDBA;Password=masterkey;Charset=ISO8859_1";

        public ConsumerDbFixture()
        {
            using (var ctx = new ConsumerContext(ConnectionString))
            {
                // An existing schema is reused, so rows persist across runs.
                if (ctx.Database.SqlQuery<int>("select count(*) from rdb$relations where rdb$relation_name = 'PEDIDOS'").First() > 0)
                    return;
            }
            var script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Scripts", "Consumer.sql"));
            var resposta = new FbScriptManager(null, ConnectionString).ExecuteUpdateScriptFileContent(script, "Consumer.sql", false, null);
            // A failed script stops every test in the collection, with the message and model in
            // the assertion.
            Assert.True(resposta.Success, resposta.Message + " " + resposta.Model);
        }
    }

    /// <summary>
    /// Binds the fixture to the collection name, so the tests in it share one instance and run one
    /// after another.
    /// </summary>
    [CollectionDefinition("ConsumerDb")]
    public class ConsumerDbCollection : ICollectionFixture<ConsumerDbFixture> { }
}
