/*
 * Tests Firebird connection-string building and how FbExceptionHandler classifies failures. It
 * covers a refused network connection, a full connection pool, and an exception with no database
 * error. One test also shows that the default instance takes its password from the ISC_PASSWORD
 * environment variable.
 */
using Consumer.Common;
using Consumer.Db.Firebird;
using Consumer.Db.Firebird.Exceptions;
using Consumer.Db.Firebird.FireBirdv2;
using FirebirdSql.Data.FirebirdClient;
using System;
using Xunit;

namespace Consumer.Tests.DbFirebird
{
    public class FbErrorTests
    {
        [Fact]
        public void UnreachableServerIsAConnectionProblem()
        {
            // The "FirebirdConsumer" instance listens on 3059; nothing listens there on this machine.
            var instance = new FbInstance { TipoBuild = TipoBuildEnum.BuildRedeCliente, InstanciaFirebird = InstanciasFirebird.FirebirdConsumer };
            // Building the connection string fills settings.Port from the instance, as the
            // assertions below check.
            var settings = new FbSettings { NomeServer = "127.0.0.1", PathServer = "/tmp", DatabaseName = "CONSUMER.FDB", UserName = "sysdba" };
            var connectionString = FbConnectionBuilder.GetConnectionString(instance, settings);
            Assert.EndsWith("collate=PT_BR;", connectionString);
            Assert.Equal(3059, settings.Port);

            Exception erro = null;
            try
            {
                using (var connection = new FbConnection(connectionString))
                    connection.Open();
            }
            catch (Exception ex)
            {
                // The driver error is wrapped in an outer exception, so the classification below
                // has to come from the inner Firebird error.
                erro = new Exception("wrapped", ex);
            }

            var content = FbExceptionHandler.HandleException(erro);
            Assert.Equal(FbErrorCodes.NetworkRequest, content.FbErrorCode);
            Assert.Equal(FbSituations.ConnectionProblem, content.Situation);
        }

        [Fact]
        public void DefaultInstanceUsesTheSysdbaPasswordOfTheSetting()
        {
            // The current ISC_PASSWORD is saved so the finally block can restore it for other
            // tests in the same process.
            var anterior = Environment.GetEnvironmentVariable("ISC_PASSWORD");
            Environment.SetEnvironmentVariable("ISC_PASSWORD", "outra-senha");
            try
            {
                // Builds the string from the default instance and a file path; the password
                // asserted next equals the environment value set above.
                var connectionString = FbConnectionBuilder.GetConnectionString(InstanciasFirebird.Default, "/tmp/CONSUMER.FDB");
                Assert.Equal("outra-senha", new FbConnectionStringBuilder(connectionString).Password);
            }
            finally
            {
                Environment.SetEnvironmentVariable("ISC_PASSWORD", anterior);
            }
        }

        [Fact]
        public void PoolMessagesAreAFullPoolAndOtherErrorsAreNotClassified()
        {
            // A pool-exhaustion message inside an inner InvalidOperationException is classified as
            // PoolFull.
            var content = FbExceptionHandler.HandleException(new Exception("x", new InvalidOperationException("Timeout expired. The connection pool is full.")));
            Assert.Equal(FbSituations.PoolFull, content.Situation);

            // An exception with no database error gives null, not an unclassified result.
            Assert.Null(FbExceptionHandler.HandleException(new ArgumentException("no db error")));
        }
    }
}
