namespace CALVONO.Common
{
    /// <summary>
    /// Conexão do banco informada na página de configuração do mobile.
    /// </summary>
    public class ConfigOptions
    {
        public string Server { get; set; }
        public string Database { get; set; }
        public string Instance { get; set; }
        public bool UsePool { get; set; }
    }
}
