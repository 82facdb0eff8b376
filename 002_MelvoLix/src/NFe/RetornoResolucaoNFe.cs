namespace MelvoLix.NFe
{
	using CALVONO.Common;
	using MelvoLix.Commom;

	/// <summary>
	/// Este resultado é retornado posteriormente ao envio de um documento fiscal eletrônico 
	/// para o governo, caso ele não tenha sido definitivamente autorizado ou rejeitado no ato do envio.
	/// Efetua a consulta do resultado na SEFAZ e de forma opcional faz o download do arquivo XML de envio e 
	/// do XML de retorno se devidamente autorizado.
	/// </summary>
	public class RetornoResolucaoNFe : RetornoBase
	{
		/// <summary>
		/// The result fields stay null when the reply has too few parts or a part does not convert.
		/// </summary>
		public long? NumeroLote { get; set; }

		public string Chave { get; set; }

		public short? CodigoStatus { get; set; }

		protected override void TratarRetornoSucesso(string[] valores)
		{
			base.TratarRetornoSucesso(valores);
			// Success is reset after the base handling, so it becomes true only when the reply has
			// at least four parts.
			Sucesso = false;

			if (valores.Length < 4)
			{
				Sucesso = false;
				TipoErro = $"Tipo de retorno inválido";
				Mensagem = $"Não possível tratar o retorno do método Resolver ({this.MensagemOriginal}).";
			}
			else
			{
				// Parts are read by position: batch number, key, status code, message. Parts
				// beyond the fourth are ignored.
				NumeroLote = Helper.ToInt64OrNull(valores[0]);
				Chave = valores[1];
				CodigoStatus = Helper.ToInt16OrNull(valores[2]);
				Mensagem = valores[3];

				Sucesso = true;
			}
		}
	}
}
