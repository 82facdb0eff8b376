namespace MelvoLix.NFe
{
	using CALVONO.Common;
	using MelvoLix.Commom;

	/// <summary>
	/// Resultado da solicitação de Cancelamento de um documento fiscal eletrônico 
	/// perante a SEFAZ de sua UF.
	/// </summary>
	public class RetornoCancelamentoNFe : RetornoBase
	{
		public long? ProtocoloAutorizacao { get; set; }

		public short? CodigoStatus { get; set; }

		public string Evento { get; set; }

		protected override void TratarRetornoSucesso(string[] valores)
		{
			base.TratarRetornoSucesso(valores);
			Sucesso = false;

			// Unlike resolution, the reply must have exactly three parts.
			if (valores.Length != 3)
			{
				Sucesso = false;
				TipoErro = $"Tipo de retorno inválido";
				Mensagem = $"Não possível tratar o retorno do método Cancelar ({this.MensagemOriginal}).";
			}
			else
			{
				// Parts are read by position: protocol, status code, message.
				ProtocoloAutorizacao = Helper.ToInt64OrNull(valores[0]);
				CodigoStatus = Helper.ToInt16OrNull(valores[1]);
				Mensagem = valores[2];

				Sucesso = true;
			}
		}
	}
}
