/*
 * Optional number to check plus a flag to ignore a bill request; one constructor sets the number,
 * and the other leaves it null.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	public class VerificacaoEdicaoParam
	{
		public int? Numero { get; set; }
		public bool IgnorarSolicitacaoConta { get; set; }

		public VerificacaoEdicaoParam()
		{

		}

		public VerificacaoEdicaoParam(int? numero)
		{
			this.Numero = numero;
		}
	}
}
