namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// DTO que representa um item do histórico de eventos relacionados a uma licença.
    /// </summary>
    public class LicencaHistoricoDto
    {
        /// <summary>
        /// Codigo identifies the history entry; CodigoLicenca links it to its licence and
        /// CodigoEvento to the event kind.
        /// </summary>
        public int Codigo { get; set; }
        public int CodigoLicenca { get; set; }
        public int CodigoEvento { get; set; }
        public string Descricao { get; set; } = null!;
    }
}
