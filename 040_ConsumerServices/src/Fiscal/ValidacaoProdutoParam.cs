namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Parametros para validação fiscal de produto
    /// </summary>
    public class ValidacaoProdutoParam
    {
        /// <summary>
        /// Indica se é para validar o icms
        /// </summary>
        public bool ValidarIcms { get; set; } = true;

        /// <summary>
        /// Indica se é para validar o pis
        /// </summary>
        public bool ValidarPis { get; set; } = true;

        /// <summary>
        /// Indica se é para validar a cofins
        /// </summary>
        public bool ValidarCofins { get; set; } = true;
    }
}
