/*
 * Tests FbManagementService's backup and restore through the gbak command line. In the first test,
 * a fake executor records every command and always reports failure, and an in-memory logger keeps
 * the messages. Together they show the fallback from a services-manager backup to a direct one,
 * and that the password is masked in the logs. The second test runs a real backup and restore
 * against a local Firebird server. It puts a shell script named gbak.exe in a temporary tools
 * folder. Both tests set the executor before calling Inicializar and only then run a backup.
 */
using Consumer.Abstractions.Commands;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.Db.Firebird.FireBirdv2;
using Consumer.Utils.WindowsDesktop;
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Consumer.Tests.DbFirebird
{
    public class FbManagementServiceTests
    {
        /// <summary>
        /// Stores "app command" for each call and returns an exited process with exit code 1 and a
        /// gbak error text, so every gbak run counts as a failure.
        /// </summary>
        private class FailingExecutor : ICommandExecutor
        {
            public readonly List<string> Calls = new List<string>();
            public CommandResponse ExecuteCommand(string command, string app, CommandExecOptions options)
            {
                Calls.Add(app + " " + command);
                return new CommandResponse { HasExited = true, ExitCode = 1, Error = "gbak: unavailable database" };
            }
        }

        private class MemoryLogger : ILogger
        {
            public readonly List<string> Lines = new List<string>();
            /// <summary>
            /// Only the message is kept, which is all the password checks look at.
            /// </summary>
            public void WriteLog(EntryStatus status, string source, string message, Exception exception, string user) => Lines.Add(message);
        }

        [Fact]
        public void FailedServiceBackupIsRetriedWithoutServiceAndThePasswordIsNotLogged()
        {
            var executor = new FailingExecutor();
            var logger = new MemoryLogger();
            // DataSource, Port and Password come from this connection string, and /opt/fb is the
            // folder where the service looks for gbak.exe.
            var service = new FbManagementService("DataSource=localhost;Port=3059;Database=/dados/CONSUMER.FDB;User=SYSDBA;Password=segredo", "/opt/fb")
            {
                CommandExecutor = executor,
                Logger = logger
            };
            service.Inicializar();

            Assert.False(service.ExecuteBackup("/dados/Bkp.fbconsumer").Success);

            // Exactly two runs are made. The first uses -service localhost/3059:service_mgr, built
            // from DataSource and Port. After it fails, the second drops -service and passes the
            // quoted password just before -backup.
            Assert.Equal(2, executor.Calls.Count);
            Assert.StartsWith("/opt/fb/gbak.exe ", executor.Calls[0]);
            Assert.Contains("-service localhost/3059:service_mgr", executor.Calls[0]);
            Assert.DoesNotContain("-service", executor.Calls[1]);
            Assert.Contains("-password \"segredo\" -backup", executor.Calls[1]);
            // The logged command shows the password as quoted asterisks, and no logged line holds
            // the real password.
            Assert.Contains(logger.Lines, l => l.Contains("\"********\""));
            Assert.DoesNotContain(logger.Lines, l => l.Contains("segredo"));
        }

        // Backup e restauração de verdade, pelo gbak do Firebird local (chamado como gbak.exe na pasta dos utilitários):
        // sem sobrescrever, a restauração cria o banco novo.
        [Fact]
        public void BackupRestauradoSemSobrescreverCriaOBanco()
        {
            // CONSUMER_TEST_DB replaces the default connection to a local server.
            var conexao = Environment.GetEnvironmentVariable("CONSUMER_TEST_DB") ?? "DataSource=127.0.0.1;Port=3050;Database=/var/lib/firebird/3.0/data/consumer_tests.fdb;User=SYSDBA;Password=masterkey";
            var ferramentas = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tp-gbak-" + Guid.NewGuid().ToString("N"))).FullName;
            // The script passes every argument on to the system gbak, so the service's
            // tools-folder path to gbak.exe still works on Linux. The chmod that follows makes the
            // script executable.
            File.WriteAllText(Path.Combine(ferramentas, "gbak.exe"), "#!/bin/sh\nexec gbak \"$@\"\n");
            new CommandHelper().ExecuteCommand("+x " + Path.Combine(ferramentas, "gbak.exe"), "chmod", null);
            // A unique name in the server's data folder keeps runs apart. Both the .fbk and .fdb
            // files are written there.
            var nome = "/var/lib/firebird/3.0/data/tp_restauro_" + Guid.NewGuid().ToString("N");
            var service = new FbManagementService(conexao, ferramentas) { CommandExecutor = new CommandHelper() };
            service.Inicializar();
            try
            {
                Assert.True(service.ExecuteBackup(nome + ".fbk").Success);
                // With false, no existing file is overwritten, and the restore must create the new
                // database.
                var restauro = service.ExecuteRestore(nome + ".fbk", nome + ".fdb", false);

                Assert.True(restauro.Success, restauro.Message);
                // Opening a connection to the restored file shows that it is a usable database.
                using (var fb = new FbConnection(new FbConnectionStringBuilder(conexao) { Database = nome + ".fdb" }.ToString()))
                    fb.Open();
            }
            finally
            {
                // The finally block removes both files and the tools folder even when an assertion
                // fails.
                File.Delete(nome + ".fbk");
                File.Delete(nome + ".fdb");
                Directory.Delete(ferramentas, true);
            }
        }
    }
}
