namespace Consumer.Services.Tef
{
    /// <summary>
    /// Per-workstation PayGo settings. Each workstation has its own capture point ID and data
    /// directory. CodigoEstacao is a short here, while EstacaoHabilitadaDto.Codigo is an int.
    /// </summary>
    public class ConfigTefPayGoEstacaoViewModel
    {
        /// <summary>Estação (computador) onde o ponto de captura está instalado</summary>
        [System.ComponentModel.Description("Estação (computador) onde o ponto de captura está instalado")]
        public short CodigoEstacao { get; set; }

        /// <summary>ID do Ponto de Captura</summary>
        [System.ComponentModel.Description("ID do Ponto de Captura")]
        public string PontoCaptura { get; set; }

        /// <summary>Diretório para armazenamento dos dados</summary>
        [System.ComponentModel.Description("Diretório para armazenamento dos dados")]
        public string Diretorio { get; set; }

    }
}
