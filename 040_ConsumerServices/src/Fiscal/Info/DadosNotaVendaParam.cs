/*
 * Adds the order code and a home-delivery flag to the shared note options.
 */
namespace Consumer.Services.Fiscal.Info
{
    public class DadosNotaVendaParam : DadosNotaParam
    {
        public int CodigoPedido { get; set; }
        public bool EntregaDomicilio { get; set; }
    }
}
