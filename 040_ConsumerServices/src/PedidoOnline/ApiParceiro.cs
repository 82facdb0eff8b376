/*
 * Exposes one fixed short value, 1000, through a static read-only property.
 */
namespace Consumer.Services.PedidoOnline
{
    public static class ApiParceiro
    {
        public static short CodigoInicialProvider => 1000;
    }
}
