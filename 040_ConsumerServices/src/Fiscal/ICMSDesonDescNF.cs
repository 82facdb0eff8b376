namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Indicador do ICMS desonerado deduzido do valor da nota (ITEMPEDIDOFISCAL.ICMSDESONDESCNF).
    /// </summary>
    public enum ICMSDesonDescNF : short
    {
        DescontaBaseCalculoICMS = 1
    }
}
