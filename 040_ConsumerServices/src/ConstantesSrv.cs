namespace Consumer.Services
{
    /// <summary>
    /// Armazena constantes de texto do assembly
    /// </summary>
    public static class ConstantesSrv
    {
        /// <summary>
        /// Retorna "Outra operação em andamento"
        /// </summary>
        public static string OutraOperacaoAndamento => "Outra operação em andamento";
    }
}
