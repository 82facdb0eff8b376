using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Logging;
using FirebirdSql.Data.FirebirdClient;
using CALVONO.Common.Extensions;
using System;


namespace Consumer.Db.Firebird.Scripts
{
    public class FbScriptManager
    {
        private ILogger logger;
        private string connectionString;

        public FbScriptManager(ILogger logger, string connection)
        {
            this.logger = logger;
            connectionString = connection;
        }


        public SingleResponse<string> ExecuteUpdateScriptFileContent(string scriptSQL, string identificador, bool continueAfterError, Action<string> display)
        {
            SingleResponse<string> response;
            var indiceerro = -1;
            var executados = 0;
            var erros = 0;
            string comando = null;

            try
            {
                string[] commands = scriptSQL.Split(new string[] { "/*new*/" }, StringSplitOptions.RemoveEmptyEntries);

                // Clearing every pool makes the script run on a fresh physical connection.
                FbConnection.ClearAllPools();

                using (var conn = new FbConnection(connectionString))
                {
                    var command = conn.CreateCommand();
                    conn.Open();

                    for (int ct = 0; ct < commands.Length; ct++)
                    {
                        // The index is recorded before execution, so a failure message names the
                        // piece that threw, counting blank pieces.
                        indiceerro = ct;
                        comando = commands[ct].Trim();

                        if (!string.IsNullOrEmpty(comando))
                        {
                            if (display != null) display(comando);
                            command.CommandText = comando;

                            try
                            {
                                command.ExecuteNonQuery();
                                executados++;
                                if (display != null) display("Sucesso!");
                            }
                            catch (Exception ex)
                            {
                                logger?.WriteInfo($"{identificador}: {comando}");
                                logger?.WriteException(ex);
                                if (display != null) display(ex.Message);
                                erros++;
                                // Rethrowing ends the loop; the outer catch reports the failure,
                                // and the using block disposes the connection.
                                if (!continueAfterError) throw;
                            }
                        }
                    }

                    conn.Close();
                }

                var message = $"Todos os scripts foram executados com sucesso: {executados}.";
                // With continueAfterError, errors still produce Success true; only the message
                // changes, and it reports the executed count, not the error count.
                if (erros > 0)
                {
                    message = $"Ocorreram erro(s) na execução dos scripts: {executados}!";
                }
                response = new SingleResponse<string>(true, message);
            }
            catch (Exception ex)
            {
                // If Split, the pool clearing or Open throws, indiceerro is still -1 and comando
                // is null.
                response = new SingleResponse<string>(false, $"Ocorreu um erro ao executar o script {indiceerro}.", comando)
                {
                    Exception = ex
                };
            }

            return response;
        }
    }
}
