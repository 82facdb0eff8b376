namespace Consumer.Services
{
    /// <summary>
    /// Armazena referências para siglas recorrentes no sistema
    /// </summary>
    public static class Siglas
    {
        /// <summary>
        /// Retorna "N/D"
        /// </summary>
        public static string NaoDefinido => "N/D";

        /// <summary>
        /// Retorna "N/I"
        /// </summary>
        public static string NaoInformado => "N/I";
    }
}
