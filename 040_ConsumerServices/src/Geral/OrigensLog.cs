/*
 * Fixed source labels for general log entries, passed as the origem text.
 */
namespace Consumer.Services.Geral
{
    public class OrigensLog
    {
        public const string NFCe = "NFCe";
        public const string NFe = "NFe";

        public const string Pedido = "Pedido";
        public const string PedidoItem = "PedidoItem";
        public const string Pagamento = "Pagamento";
    }
}
