namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Informações de Permissão de Emissão da Reclassificação
    /// </summary>
    public class PermissaoEmitirInfo
    {
        /// <summary>
        /// Saída
        /// </summary>
        public bool Saida { get; set; }

        /// <summary>
        /// Entrada
        /// </summary>
        public bool Entrada { get; set; }
    }
}
