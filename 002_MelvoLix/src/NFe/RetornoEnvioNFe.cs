namespace MelvoLix.NFe
{
	/// <summary>
	/// Resultado das informações sobre o envio de uma NFe ou NFCe
	/// </summary>
	public class RetornoEnvioNFe : IRetorno
	{
		/// <summary>
		/// Unlike the other results, this class only carries values; nothing in it reads the
		/// service reply.
		/// </summary>
		public string MensagemOriginal { get; set; }

		public long? NumeroLote { get; set; }

		public string Chave { get; set; }

		public short? CodigoStatus { get; set; }

		/// <summary>
		/// NumeroProtocolo is kept as text, unlike NumeroLote and CodigoStatus.
		/// </summary>
		public string Mensagem { get; set; }

		/// <summary>
		/// Neste caso o número do protocolo significa que a nota foi autorizada
		/// </summary>
		public string NumeroProtocolo { get; set; }
	}
}
