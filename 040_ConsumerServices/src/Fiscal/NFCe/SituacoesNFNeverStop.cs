namespace Consumer.Services.Fiscal.NFCe
{
    /// <summary>
    /// Situações de uma NFCe no NeverStop
    /// </summary>
    public class SituacoesNFNeverStop
    {
        /// <summary>
        /// Propriedade que representa se a nota fiscal foi autorizada.
        /// </summary>
        public const string Autorizada = "AUTORIZADA";

        /// <summary>
        /// Propriedade que representa se a nota fiscal foi cancelada.
        /// </summary>
        public const string Cancelada = "CANCELADA";

        /// <summary>
        /// Propriedade que representa se a nota fiscal está pendente.
        /// </summary>
        public const string Pendente = "PENDENTE";

        /// <summary>
        /// Propriedade que representa se a nota fiscal foi rejeitada.
        /// </summary>
        public const string Rejeitada = "REJEITADA";

        /// <summary>
        /// Propriedade que representa que ocorreu exceção durante o processamento da nota fiscal.
        /// </summary>
        public const string Exception = "EXCEPTION";

        /// <summary>
        /// Propriedade que representa se a nota fiscal foi recebida.
        /// </summary>
        public const string Recebida = "RECEBIDA";

        /// <summary>
        /// Propriedade que representa se a nota fiscal foi enviada.
        /// </summary>
        public const string Enviada = "ENVIADA";

        /// <summary>
        /// Propriedade que representa se a nota fiscal foi registrada.
        /// </summary>
        public const string Registrada = "REGISTRADA";

        /// <summary>
        /// Propriedade que representa se a nota fiscal foi inutilizada.
        /// </summary>
        public const string Inutilizada = "INUTILIZADA";
    }
}
