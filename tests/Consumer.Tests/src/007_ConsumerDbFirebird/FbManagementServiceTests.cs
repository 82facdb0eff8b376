using Consumer.Abstractions.Commands;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.Db.Firebird.FireBirdv2;
using System;
using System.Collections.Generic;
using Xunit;

namespace Consumer.Tests.DbFirebird
{
    public class FbManagementServiceTests
    {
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
            public void WriteLog(EntryStatus status, string source, string message, Exception exception, string user) => Lines.Add(message);
        }

        [Fact]
        public void FailedServiceBackupIsRetriedWithoutServiceAndThePasswordIsNotLogged()
        {
            var executor = new FailingExecutor();
            var logger = new MemoryLogger();
            var service = new FbManagementService("DataSource=localhost;Port=3059;Database=/dados/CONSUMER.FDB;User=SYSDBA;Password=segredo", "/opt/fb")
            {
                CommandExecutor = executor,
                Logger = logger
            };
            service.Inicializar();

            Assert.False(service.ExecuteBackup("/dados/Bkp.fbconsumer").Success);

            Assert.Equal(2, executor.Calls.Count);
            Assert.StartsWith("/opt/fb/gbak.exe ", executor.Calls[0]);
            Assert.Contains("-service localhost/3059:service_mgr", executor.Calls[0]);
            Assert.DoesNotContain("-service", executor.Calls[1]);
            Assert.Contains("-password \"segredo\" -backup", executor.Calls[1]);
            Assert.Contains(logger.Lines, l => l.Contains("\"********\""));
            Assert.DoesNotContain(logger.Lines, l => l.Contains("segredo"));
        }
    }
}
