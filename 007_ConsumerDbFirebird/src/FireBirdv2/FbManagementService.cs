/*
 * Backs up, restores, validates and shuts down Firebird databases by running the gbak and gfix
 * tools through an ICommandExecutor. Inicializar must run first: it checks the settings, builds
 * the tool paths and parses the connection string into conbuilder. The public operations require
 * conbuilder and take the password and port from it. Each operation builds an argument string and
 * hands it to ExecutarComando, which logs it with the password masked, applies a timeout and
 * converts the process result into an ExecutionResponse. Backup and restore first go through the
 * service manager when the paths are short enough, then retry without it on failure; shutdown
 * retries with an alternate force flag.
 */
using System;
using System.Text;
using Consumer.CommonObjects.Responses;
using System.IO;
using Consumer.CommonObjects;
using FirebirdSql.Data.FirebirdClient;
using Consumer.Utils.Extensions.Logging;
using Consumer.CommonObjects.Logging;
using Consumer.Abstractions.Commands;
using Consumer.CommonObjects.Progress;
using Consumer.Resources.Work;

namespace Consumer.Db.Firebird.FireBirdv2
{
    public class FbManagementService
    {
        /// <summary>
        /// Stays null until Inicializar succeeds. The public operations throw on null and their
        /// catch blocks turn that into a returned failure response.
        /// </summary>
        private FbConnectionStringBuilder conbuilder;
        public ILogger Logger { get; set; }
        public string ConnectionString { get; set; }
        public string PathTools { get; set; }
        public Action<ProgressData> ReportProgress { get; set; }
        /// <summary>
        /// When null, ExecutarComando uses 60 minutes.
        /// </summary>
        public int? TimeoutMinutes { get; set; }
        public ICommandExecutor CommandExecutor { get; set; }

        public string CaminhoGBak { get; private set; }
        public string CaminhoGFix { get; private set; }

        public FbManagementService()
        {
        }

        public FbManagementService(string connectionString, string pathTools)
        {
            ConnectionString = connectionString;
            PathTools = pathTools;
        }

        /// <summary>
        /// Validates in order and throws on the first missing setting. The connection string is
        /// parsed last, so a failed check leaves conbuilder unchanged.
        /// </summary>
        public void Inicializar()
        {
            if (string.IsNullOrEmpty(ConnectionString))
                throw new RuleValidationException("É necessário informar a string de conexão.");

            if (string.IsNullOrEmpty(PathTools))
                throw new RuleValidationException("É necessário informar a pasta dos utilitários.");

            if (CommandExecutor == null)
                throw new RuleValidationException("É necessário informar o executor de comandos.");

            CaminhoGBak = Path.Combine(PathTools, "gbak.exe");
            CaminhoGFix = Path.Combine(PathTools, "gfix.exe");
            conbuilder = new FbConnectionStringBuilder(ConnectionString);
        }

        /// <summary>
        /// Quotes the password and escapes inner quotes with a backslash; for example ab"c becomes
        /// "ab\"c". A null password is treated as empty.
        /// </summary>
        private string FormatarSenha()
        {
            string senha = conbuilder.Password ?? string.Empty;
            return "\"" + senha.Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// Masks the exact quoted form produced by FormatarSenha, so the masking matches how the
        /// password was inserted into the arguments. Before initialization the text is returned
        /// unchanged.
        /// </summary>
        private string OcultarSenha(string argumentos)
        {
            if (conbuilder == null || argumentos == null)
                return argumentos;

            return argumentos.Replace(FormatarSenha(), "\"********\"");
        }

        /// <summary>
        /// Three outcomes are possible. A process still running at the timeout yields a timeout
        /// failure. A non-zero exit code yields the tool's error text plus the code, prefixed with
        /// the operation name. Any exception thrown by the executor is logged and wrapped rather
        /// than propagated.
        /// </summary>
        private IExecutionResponse ExecutarComando(string operacao, string aplicativo, string argumentos)
        {
            int timeOut = 60;
            if (TimeoutMinutes.HasValue)
                timeOut = TimeoutMinutes.Value;

            Logger?.WriteInfo(aplicativo + " " + OcultarSenha(argumentos));

            try
            {
                CommandExecOptions options = new CommandExecOptions { MinutesTimeout = timeOut };
                CommandResponse response = CommandExecutor.ExecuteCommand(argumentos, aplicativo, options);

                if (!response.HasExited)
                    return new ExecutionResponse(false, "Tempo de execução do processo excedido");
                else if (response.ExitCode != 0)
                {
                    string errorMessage = $"{response.Error} [ExitCode: {response.ExitCode}]";
                    Logger?.WriteError(errorMessage);
                    return new ExecutionResponse(false, $"{operacao}: {errorMessage ?? "Erro desconhecido"}");
                }

                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Counts each backslash as two characters and allows the service manager when both lengths
        /// sum to at most 240. Example: C:\db\a.fdb and D:\bk\a.fbk each count as 11 + 2 = 13, so
        /// the total of 26 is allowed.
        /// </summary>
        private bool CheckService(string path1, string path2)
        {
            int tamanhoPath1 = path1.Replace("\\", "  ").Length;
            int tamanhoPath2 = path2.Replace("\\", "  ").Length;

            return ((tamanhoPath1 + tamanhoPath2) <= 240);
        }

        /// <summary>
        /// On a non-default port the prefix uses FbConstantes.PortaFirebirdConsumer, not the port
        /// parsed from the connection string. The path itself is always quoted.
        /// </summary>
        private string FormatDbPath(string dbPath)
        {
            StringBuilder dbPathStr = new StringBuilder();
            if (conbuilder.Port != FbConstantes.PortaFirebirdDefault)
                dbPathStr.Append($"localhost/{FbConstantes.PortaFirebirdConsumer}:");

            dbPathStr.Append("\"" + dbPath + "\"");

            return dbPathStr.ToString();
        }

        /// <summary>
        /// The user is fixed as SYSDBA and only the password comes from the connection string. With
        /// the service manager on the default port the arguments read roughly: -user SYSDBA
        /// -password "pw" -backup -service localhost:service_mgr "db" "bk".
        /// </summary>
        private string CreateBackupArguments(string dbPath, string bkpPath, bool useService)
        {
            StringBuilder operation = new StringBuilder();
            operation.Append(" -user SYSDBA -password " + FormatarSenha() + " -backup ");
            if (useService)
            {
                operation.Append(" -service localhost");
                if (conbuilder.Port != FbConstantes.PortaFirebirdDefault)
                    operation.Append($"/{FbConstantes.PortaFirebirdConsumer}");
                operation.Append(":service_mgr ");
            }

            operation.Append(" \"" + dbPath + "\" \"" + bkpPath + "\"");
            return operation.ToString();
        }

        private string CreateRestoreArguments(string bkpPath, string dbPath, bool overwrite, bool useService)
        {
            StringBuilder operation = new StringBuilder();
            // Both metadata and data are told to use ISO8859_1 when rebuilding string fields.
            operation.Append(" -user SYSDBA -password " + FormatarSenha() + $" -fix_fss_metadata ISO8859_1 -fix_fss_data ISO8859_1 ");
            // Without overwrite the target is created, and an existing target database is not replaced.
            if (overwrite)
                operation.Append(" -recreate_database overwrite ");
            else
                operation.Append(" -create_database ");

            // Same service-manager address rule as the backup arguments.
            if (useService)
            {
                operation.Append(" -service localhost");
                if (conbuilder.Port != FbConstantes.PortaFirebirdDefault)
                    operation.Append($"/{FbConstantes.PortaFirebirdConsumer}");
                operation.Append(":service_mgr ");
            }
            operation.Append(" \"" + bkpPath + "\" \"" + dbPath + "\" ");
            return operation.ToString();
        }

        /// <summary>
        /// The backup source is always conbuilder.Database. The tool's own error is logged by
        /// ExecutarComando, but the caller only receives the generic resource message.
        /// </summary>
        public IExecutionResponse ExecuteBackup(string backupPath)
        {
            try
            {
                if (conbuilder == null)
                    throw new RuleValidationException("A inicialização não foi executada");

                bool useService = CheckService(conbuilder.Database, backupPath);
                string backupArgs = CreateBackupArguments(conbuilder.Database, backupPath, useService);
                IExecutionResponse resultado = ExecutarComando("Backup", CaminhoGBak, backupArgs);
                // The retry happens only when the first attempt used the service manager; a failed
                // local attempt is final.
                if (!resultado.Success && useService)
                {
                    //Tenta realizar backup novamente sem utilizar service, caso estoure o caminho
                    useService = false;
                    backupArgs = CreateBackupArguments(conbuilder.Database, backupPath, useService);
                    resultado = ExecutarComando("Backup", CaminhoGBak, backupArgs);
                }

                return resultado.Success
                    ? new ExecutionResponse(true, BackupUtilsRes.BackupGeradoSucesso)
                    : new ExecutionResponse(false, BackupUtilsRes.ImpossivelCriarBackup);
            }
            catch (ResponseException ex)
            {
                return ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Unlike backup, a failed restore returns the tool's response itself, so the caller sees
        /// the operation prefix and exit code.
        /// </summary>
        public IExecutionResponse ExecuteRestore(string backupPath, string dbPath, bool overwrite)
        {
            try
            {
                if (conbuilder == null)
                    throw new RuleValidationException("A inicialização não foi executada");

                bool useService = CheckService(dbPath, backupPath);
                string backupArgs = CreateRestoreArguments(backupPath, dbPath, overwrite, useService);
                IExecutionResponse resultado = ExecutarComando("Restore", CaminhoGBak, backupArgs);
                if (!resultado.Success && useService)
                {
                    //Tenta realizar restore novamente sem utilizar service, caso estoure o caminho
                    useService = false;
                    backupArgs = CreateRestoreArguments(backupPath, dbPath, overwrite, useService);
                    resultado = ExecutarComando("Restore", CaminhoGBak, backupArgs);
                }

                return resultado.Success 
                    ? new ExecutionResponse(true, BackupUtilsRes.RestauracaoBancoDadosRealizadaComSucesso) 
                    : resultado;
            }
            catch (ResponseException ex)
            {
                return ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// A supplied path is quoted and given a port prefix when needed. Without one, the
        /// connection string's database value is passed as is, unquoted.
        /// </summary>
        public IExecutionResponse ValidateDatabase(string dbPath = null)
        {
            try
            {
                if (conbuilder == null)
                    throw new RuleValidationException("A inicialização não foi executada");

                string databasePath;
                if (!string.IsNullOrEmpty(dbPath))
                    databasePath = FormatDbPath(dbPath);
                else
                    databasePath = conbuilder.Database;

                // -validate -full -no_update asks gfix for a complete check that reports problems
                // without repairing them.
                string args = " -user SYSDBA -password " + FormatarSenha() + $" -validate -full -no_update " + databasePath;
                IExecutionResponse resultado = ExecutarComando("Validate", CaminhoGFix, args);

                return resultado.Success
                    ? new ExecutionResponse(true, BackupUtilsRes.ValidacaoBancoDadosRealizadaComSucesso)
                    : new ExecutionResponse(false, BackupUtilsRes.ImpossivelValidarBancoDados);
            }
            catch (ResponseException ex)
            {
                return ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// The wait time is passed to gfix in seconds, unchanged.
        /// </summary>
        public IExecutionResponse ShutdownDatabase(string dbPath, int timeoutSecconds)
        {
            try
            {
                if (conbuilder == null)
                    throw new RuleValidationException("A inicialização não foi executada");

                string databasePath;
                if (!string.IsNullOrEmpty(dbPath))
                    databasePath = FormatDbPath(dbPath);
                else
                    databasePath = conbuilder.Database;


                string args = $" -user SYSDBA -password {FormatarSenha()} -shut full -force_shutdown {timeoutSecconds} " + databasePath;
                IExecutionResponse resultado = ExecutarComando("Shutdown", CaminhoGFix, args);
                // Any failure of the first form triggers one attempt with -force instead of
                // -force_shutdown, using the same wait time.
                if (!resultado.Success)
                {
                    args = $" -user SYSDBA -password {FormatarSenha()} -shut full -force {timeoutSecconds} " + databasePath;
                    resultado = ExecutarComando("Shutdown", CaminhoGFix, args);
                }

                return resultado.Success
                    ? new ExecutionResponse(true, BackupUtilsRes.DesligamentoBancoDadosRealizadaComSucesso)
                    : new ExecutionResponse(false, BackupUtilsRes.ImpossivelDesligarBancoDados);
            }
            catch (ResponseException ex)
            {
                return ex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }
    }
}
