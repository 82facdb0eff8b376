namespace Consumer.ServiceAbstractions.Commom
{
    public enum PedidosStatusFechamento
    {
        //pedido marcado para fechamento
        SolicitouFechamento = 0,
        //pedido realmente finalizado após fechamento e impresso conta
        PedidoFinalizado,
        /// <summary>
        /// Values follow on implicitly: PedidoExcluido is 2 and Nenhum is 3, so inserting a member
        /// changes the stored values.
        /// </summary>
        PedidoExcluido,
        Nenhum,

        // Nomes que os callers usam.
        Fechamento = SolicitouFechamento,
        Digitacao = Nenhum
    }
}
