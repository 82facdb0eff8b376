namespace Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;

/// <summary>
/// Agent polling intervals; the unit is set by the consumer.
/// </summary>
public static class TempoFilaMonitoramentoAgent
{
    /// <summary>
    /// Intervalo padrão para o serviço do agent processar a fila agent.
    /// </summary>
    public static int Padrao => 5;

    /// <summary>
    /// Intervalo disponibilizado para que usuários que usam a integração de connect para enviar itens de menu/grupos para meldaniaGuide após sincronização
    /// </summary>
    public static int SincronizacaoConnect => 60;
}
