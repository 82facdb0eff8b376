using Consumer.Logs.LogProvider;

namespace Consumer.Logs.LiteDb
{
    /// <summary>
    /// FilePath and FileName are combined with Path.Combine by the provider, so both must be set
    /// before it is constructed.
    /// </summary>
    public class LiteDbLoggerSettings : ILoggerSettings
    {
        /// <summary>
        /// Identificador do log
        /// </summary>
        public string Id { get; set; }

        public string FileName { get; set; }

        public string FilePath { get; set; }
        
        /// <summary>
        /// Quantidade de dias que os arquivos de log serão retidos. Default 30 dias.
        /// </summary>
        public int DiasRetencao { get; set; } = 30;

        public LiteDbLoggerSettings(string id)
        {
            this.Id = id;
        }

        public LiteDbLoggerSettings(string id, string name, string path) : this(id)
        {
            this.FileName = name;
            this.FilePath = path;
        }
    }
}
