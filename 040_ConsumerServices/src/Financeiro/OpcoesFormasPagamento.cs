using System;

namespace Consumer.Services.Financeiro
{
    /// <summary>
    /// Opções dos meios de pagamento 
    /// </summary>
    public class OpcoesFormasPagamento
    {
        /// <summary>
        /// Listagem dos códigos que serão ignorados caso não seja informado 
        /// algum meio de pagamento
        /// </summary>
        public static Int32[] IgnorarListagem => new[] { 90 }; // pix

        /// <summary>
        /// Listagem dos códigos que serão ignorados no envio/publicação das
        /// formas de pagamento disponíveis na venda
        /// </summary>
        public static Int32[] IgnorarPublicacaoMeldaNia => new[] { 90 }; // pix
    }
}
