namespace CALVONO.Common.Fiscal
{
    /// <summary>
    /// Possíveis valores de HttpLibs no SAT.
    /// </summary>
    public static class RecursosHttpLibsNF
    {
        /// <summary>
        /// WININET/SBB: Quando escolhida esta opção, o sistema utilizara esta lib por padrão para envio de arquivos da NFC-e para a SEFAZ (Secretaria de Estado da Fazenda com informações de envio/consultas/cancelamentos das notas fiscais)
        /// </summary>
        public static string WininetSBB { get { return "wininet,sbb"; } }
        /// <summary>
        /// WININET: Quando escolhida esta opção, o sistema utilizara esta lib por padrão para envio de arquivos da NFC-e para a SEFAZ (Secretaria de Estado da Fazenda com informações de envio/consultas/cancelamentos das notas fiscais)
        /// </summary>
        public static string Wininet { get { return "wininet"; } }
        /// <summary>
        /// SBB: Quando escolhida esta opção, o sistema utilizara esta lib por padrão para envio de arquivos da NFC-e para a SEFAZ (Secretaria de Estado da Fazenda com informações de envio/consultas/cancelamentos das notas fiscais)
        /// </summary>
        public static string SBB { get { return "sbb"; } }
    }
}
