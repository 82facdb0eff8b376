/*
 * Input for posting an outstanding amount to a customer account, with an optional user code.
 */
namespace Consumer.ServiceAbstractions.Services.Financas.ContaCorrenteModels
{
    public class LancamentoParam
    {
        public int CodigoCliente{ get; set; }
        public decimal ValorFaltante { get; set; }
        public int? CodigoUsuario { get; set; }
    }
}
