/*
 * Checks three log backends and the cleanup of old log files. Each test works in a fresh temp
 * folder from NovaPasta, so no log files are shared between tests. For each provider the tests
 * write an Error entry with an exception and a user, and an Info entry without them. They then
 * read the entries back through Select or SelectLogRecordsLogs and purge with ClearDataBefore,
 * asserting its Success flag.
 */
using Consumer.Common.Logs;
using Consumer.CommonObjects;
using Consumer.Logs.LiteDb;
using Consumer.Logs.Text;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Consumer.Tests.CommonLogs
{
    public class LogFactoriesTests
    {
        private static string NovaPasta()
        {
            var pasta = Path.Combine(Path.GetTempPath(), "logs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            return pasta;
        }

        [Fact]
        public void LiteDbLogIsWrittenReadBackAndPurgedBeforeADate()
        {
            var provider = LiteDbLogging.GetMobileProvider(NovaPasta());
            // Starting the window a second before the writes puts the entries written right after
            // it inside the range.
            var inicio = DateTime.Now.AddSeconds(-1);

            provider.Logger.WriteLog(EntryStatus.Error, "Pedido", "falhou", new InvalidOperationException("sem conexão"), "ana");
            provider.Logger.WriteLog(EntryStatus.Info, "Pedido", "aberto", null, null);

            var erros = provider.SelectLogRecordsLogs(inicio, DateTime.Now.AddSeconds(1), 10, EntryStatus.Error);
            var entrada = Assert.Single(erros.Model);
            // The user passed to WriteLog comes back in User, and the exception's message is kept
            // in ExceptionMessage.
            Assert.Equal(("Pedido", "falhou", "ana"), (entrada.Source, entrada.Message, entrada.User));
            Assert.Contains("sem conexão", entrada.ExceptionMessage);
            // A null status selects every level, so both entries come back, while the Error filter
            // above returned only one.
            Assert.Equal(2, provider.Select(inicio, DateTime.Now.AddSeconds(1), 10, null).Model.Count());

            // A purge before the records (the retention at each start) keeps them.
            Assert.True(provider.ClearDataBefore(inicio).Success);
            Assert.Equal(2, provider.Select(inicio, DateTime.Now.AddSeconds(1), 10, null).Model.Count());
            // A cutoff one second after the writes is later than both entries, so this purge
            // removes them all.
            Assert.True(provider.ClearDataBefore(DateTime.Now.AddSeconds(1)).Success);
            Assert.Empty(provider.Select(inicio, DateTime.Now.AddSeconds(1), 10, null).Model);
        }

        [Fact]
        public void DailyJsonTextLogIsWrittenToTheDayFile()
        {
            var pasta = NovaPasta();
            var provider = TextFileExtensions.CreateTextJsonProvider("Eventos.log", FileOccurences.Daily, pasta);

            provider.Logger.WriteLog(EntryStatus.Error, "Pedido", "falhou", new InvalidOperationException("sem conexão"), "ana");

            Assert.Equal(DateTime.Today, provider.CreatedAt);
            // The daily file name is the base name, an underscore, today's date as yyyy-MM-dd and
            // .txt, inside the given folder.
            Assert.Equal(Path.Combine(pasta, "Eventos.log_" + DateTime.Today.ToString("yyyy-MM-dd") + ".txt"), provider.FileNamePath);
            var linhas = File.ReadAllLines(provider.FileNamePath);
            // The file is a JSON array written one record per line. The first line opens it and
            // each record line ends with a comma, which is trimmed before parsing. The status is
            // stored by its enum name.
            Assert.Equal("[", linhas[0]);
            var registro = JObject.Parse(linhas[1].TrimEnd(','));
            Assert.Equal(("Error", "Pedido", "falhou", "ana"), ((string)registro["status"], (string)registro["source"], (string)registro["message"], (string)registro["user"]));
            Assert.Contains("sem conexão", (string)registro["exception"]);

            provider.Logger.WriteLog(EntryStatus.Info, "Pedido", "aberto", null, null);
            Assert.Single(provider.Select(DateTime.Now.AddMinutes(-1), DateTime.Now.AddSeconds(1), 10, EntryStatus.Error).Model);
            Assert.True(provider.ClearDataBefore(DateTime.Now.AddSeconds(1)).Success);
            // Purging removes every record line but keeps the opening bracket line.
            Assert.Equal(new[] { "[" }, File.ReadAllLines(provider.FileNamePath));
        }

        [Fact]
        public void PlainTextLogSelectKeepsOnlyTheGivenStatus()
        {
            var provider = TextFileFactory.CreateProvider("Texto.log", NovaPasta(), FileOccurences.One, TextContentTypes.PlainText);
            // Prepare is called on this provider before any entry is written.
            provider.Prepare();
            var inicio = DateTime.Now.AddSeconds(-1);

            provider.Logger.WriteLog(EntryStatus.Error, "Pedido", "falhou", new InvalidOperationException("sem conexão"), "ana");
            provider.Logger.WriteLog(EntryStatus.Info, "Pedido", "aberto", null, null);

            Assert.Single(provider.Select(inicio, DateTime.Now.AddSeconds(1), 10, EntryStatus.Error).Model);
            // The exception's further lines stay with their entry.
            var linhas = File.ReadAllLines(provider.FileNamePath);
            Assert.True(provider.ClearDataBefore(inicio).Success);
            // Comparing whole files shows that the purge at inicio leaves every line unchanged,
            // including the exception's further lines.
            Assert.Equal(linhas, File.ReadAllLines(provider.FileNamePath));
        }

        [Fact]
        public void OldLogFilesAreClearedAndRecentOnesKept()
        {
            var pasta = NovaPasta();
            var antigo = Path.Combine(pasta, "Consumer.log_2020-01-01.txt");
            var recente = Path.Combine(pasta, "Consumer.log_hoje.txt");
            File.WriteAllText(antigo, "[");
            File.WriteAllText(recente, "[");
            // Only the old file is dated back 40 days, past the 30-day cutoff given below. The
            // pattern matches both names.
            File.SetLastWriteTime(antigo, DateTime.Today.AddDays(-40));

            TextFileFactory.ClearFiles(pasta, "Consumer.log*.txt", DateTime.Today.AddDays(-30), null);

            Assert.Equal(new[] { recente }, Directory.GetFiles(pasta).ToArray());
        }
    }
}
