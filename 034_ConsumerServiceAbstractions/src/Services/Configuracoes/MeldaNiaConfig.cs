namespace Consumer.ServiceAbstractions.Services.Configuracoes
{
    /// <summary>
    /// Configurações do MeldaNia
    /// </summary>
    public class MeldaNiaConfig
    {
        public short? MeldaniaVersao { get; set; }
        public int CodigoCardapio { get; set; }
        public string Endereco { get; set; }

        /// <summary>
        /// Se deve utilizar a Api Atual do MeldaNia (quando MeldaniaVersao for 1 ou 2)
        /// </summary>
        public bool UseNewApiCurrent => MeldaniaVersao is 1 or 2;
    }
}
