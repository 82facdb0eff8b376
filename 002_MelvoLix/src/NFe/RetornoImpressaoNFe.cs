namespace MelvoLix.NFe
{
	using CALVONO.Common;
	using MelvoLix.Commom;

	/// <summary>
	/// Retorno do método para imprimir uma NFe ou NFCe.
	/// </summary>
	public class RetornoImpressaoNFe : RetornoBase
	{
		/// <summary>
		/// Este campo só é válido se a estrutura de dados requisitou a URL do PDF do seu arquivo, 
		/// então este campo trará a URL para este acesso.
		/// </summary>
		public string UrlArquivo { get; set; }

		protected override void TratarRetornoSucesso(string[] valores)
		{
			base.TratarRetornoSucesso(valores);
			Sucesso = false;

			// Only a one-part or a four-part reply counts as success.
			if (valores.Length != 1 && valores.Length != 4)
			{
				Sucesso = false;
				TipoErro = $"Tipo de retorno inválido";
				Mensagem = $"Não possível tratar o retorno do método Imprimir ({this.MensagemOriginal}).";
				return;
			}

			// A four-part reply succeeds but leaves UrlArquivo null; only a one-part reply fills
			// it.
			if (valores.Length == 1)
			{
				UrlArquivo = valores[0];
			}

			Sucesso = true;
		}
	}
}
