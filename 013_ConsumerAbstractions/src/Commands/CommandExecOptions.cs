namespace Consumer.Abstractions.Commands
{
    /// <summary>
    /// Options for one command run; a new instance defaults to a five-minute wait and no elevation.
    /// </summary>
    public class CommandExecOptions
    {
        /// <summary>
        /// Tempo em minutos de aguardo pela resposta do comando, por padrão vale cinco minutos.
        /// </summary>
        public int MinutesTimeout { get; set; } = 5;

        /// <summary>
        /// Especifique como true caso o comando deva ser executado em modo administrador
        /// </summary>
        public bool RunAsAdmin { get; set; }
    }
}
