namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// DTO que representa informações integradas ao fiscal para determinados produtos.
    /// </summary>
    public class ProductFiscalDto : ProductDto
    {
        /// <summary>
        /// Grupo TecnoSpeed.
        /// </summary>
        public string TecnoSpeedGrupo { get; set; }

        /// <summary>
        /// Usuário TecnoSpeed.
        /// </summary>
        public string TecnoSpeedUsuario { get; set; }

        /// <summary>
        /// Senha TecnoSpeed.
        /// </summary>
        public string TecnoSpeedSenha { get; set; }

        /// <summary>
        /// CSC ID relacionado à emissão de NFC-e.
        /// </summary>
        public string NfceCscId { get; set; }

        /// <summary>
        /// CSC TOKEN relacionado à emissão de NFC-e.
        /// </summary>
        public string NfceCscToken { get; set; }

        /// <summary>
        /// Assinatura SAT/CF-e (quando aplicável).
        /// </summary>
        public string SatSignAc { get; set; }

        /// <summary>
        /// Código de ativação SAT/CF-e (quando aplicável).
        /// </summary>
        public string SatCodigoAtivacao { get; set; }
    }
}
