namespace Consumer.Services.PedidoOnline
{
    /// <summary>
    /// Result area reported by order-queue processing. 0 is success and each error source has its
    /// own code.
    /// </summary>
    public enum AreaPedidoOnline
    {
        Sucesso = 0,
        /// <summary>
        /// O método ChecarEProcessarFilaPedidosAsync<TPedido>() se encarrega de fazer estas separações.
        /// </summary>
        ErroGeral = 1,
        /// <summary>
        /// Erros das APIs do MeldaNia geram estes códigos no ChecarEProcessarFilaPedidosAsync<TPedido>()
        /// </summary>
        ErroMeldaNia = 2,
        /// <summary>
        /// Erros das APIs do DeliveryHub geram estes códigos no ChecarEProcessarFilaPedidosAsync<TPedido>()
        /// </summary>
        ErroDeliveryHub = 3,
        /// <summary>
        /// Erros de APIs de Terceiros (como as API do iFood) geram estes códigos no ChecarEProcessarFilaPedidosAsync<TPedido>()
        /// </summary>
        ErroApiTerceiro = 4,
        ErroVarias = 5,

        // Nomes que os callers usam.
        ErroIFood = ErroDeliveryHub,
        ErroDemais = ErroApiTerceiro
    }
}
