namespace Consumer.ServiceAbstractions.Commom
{
    /// <summary>
    /// Tipos dos contatos usado durante a implantação
    /// </summary>
    public static class TiposContatos
    {
        /// <summary>
        /// Atendente administrador
        /// </summary>
        public static string AtendenteAdministrador => "AA";

        /// <summary>
        /// Cliente/Fornecedor
        /// </summary>
        public static string ClienteFornecedor => "CF";

        /// <summary>
        /// iFood
        /// </summary>
        public static string iFood => "IF";
    }
}
