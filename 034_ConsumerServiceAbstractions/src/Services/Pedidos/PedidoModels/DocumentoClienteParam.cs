/*
 * Pairs a document number string with its document type, which starts as CPF.
 */
using CALVONO.Common.Fiscal;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	public class DocumentoClienteParam 
	{
		public string Numero { get; set; }
		public TiposDocumentoDestinatario Tipo { get; set; } = TiposDocumentoDestinatario.CPF;
	}
}
