namespace Consumer.Abstractions.Commands
{
    /// <summary>
    /// Contract for running a command through an external application and collecting its outcome.
    /// </summary>
    public interface ICommandExecutor
    {
        /// <summary>
        /// Executa um comando em um aplicativo de terceiros
        /// </summary>
        /// <param name="command">O comando a ser executado</param>
        /// <param name="app">O caminho da aplicação</param>
        /// <param name="options">As opçẽos de execução</param>
        /// <returns>Um objeto de resposta ao comando</returns>
        CommandResponse ExecuteCommand(string command, string app, CommandExecOptions options);
    }
}
