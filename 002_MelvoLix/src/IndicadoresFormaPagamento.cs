namespace MelvoLix
{
    using System.ComponentModel;

    /// <summary>
    /// Values 0 and 1 are the codes sent in the document.
    /// </summary>
    public enum IndicadoresFormaPagamento : short
    {
        // 0= Pagamento à Vista
        [Description("Pagamento à Vista")]
        PagamentoVista = 0,

        // 1= Pagamento à Prazo
        [Description("Pagamento à Prazo")]
        PagamentoPrazo = 1,
    }
}
