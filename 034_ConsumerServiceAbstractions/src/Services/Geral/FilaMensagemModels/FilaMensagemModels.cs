namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels
{
    /// <summary>
    /// Services an agent can run; members have no explicit values, so reordering changes their
    /// numbers.
    /// </summary>
    public enum OpcoesServicoAgent
    {
        Monitoramento,
        Impressao,
        ProcessamentoMobile,
        SincronizacaoConnect,
    }

    public enum TiposExpiracao
    { 
        Todos,
        Ativas,
        Inativas
    }

    public enum TiposMudancaPedidoFila
    {
        Status,
        Finalizacao,
        Cancelamento,
        Envio,
        NovoPedido,

        // Nomes que os callers usam.
        Mudanca = Status,
        Finalizado = Finalizacao,
        Cancelado = Cancelamento
    }
}
