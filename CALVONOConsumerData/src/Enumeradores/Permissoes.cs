namespace CALVONO.Consumer.Data.Enumeradores
{
    /// <summary>
    /// Códigos de PERMISSAO (ACESSO.PERMISSAO) verificados pelo sistema.
    /// </summary>
    public enum Permissoes
    {
        FechamentoDePedido = 1,
        Cancelamento = 2,
        PDV_Pedidos_ExcluirPagamentos = 3,
        PDVNP_PodeExcluirSangrias = 4
    }
}
