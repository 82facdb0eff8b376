namespace CALVONO.Common.Fiscal
{
    /// <summary>
    /// Possíveis valores para <see cref="NfDestino"/> e <see cref="NfConfiguracaoCfop"/> <see cref="NfCustomizacao"/> quando escolhido o CST-41.
    /// </summary>
    public static class ConstantesICMSDeson
    {
        /// <summary>
        /// Valor para a propriedade de preencher o vICMSDeson baseado na alíquota do Simples Nacional.
        /// </summary>
        public static string BaseSimples { get { return "BASESIMPLES"; } }
        /// <summary>
        /// Valor para a propriedade de preencher o vICMSDeson baseado na alíquota por dentro (o ICMS).
        /// </summary>
        public static string BasePorDentro { get { return "BASEPORDENTRO"; } }
    }
}
