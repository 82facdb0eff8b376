namespace Consumer.Services.V20
{
    public static class ConstantesV2
    {
        /// <summary>
        /// A calculadora adaptada para V2 do web service não permite item de preço zero.
        /// </summary>
        public static readonly decimal PRECO_MINIMO = 0.01M;
    }
}
