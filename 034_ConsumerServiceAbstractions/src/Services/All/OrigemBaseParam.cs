/*
 * Adds origin data to the base parameter; notification insertion defaults to true, and the
 * operation origin defaults to Desktop.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.All
{
	[Serializable]
	public class OrigemBaseParam : BaseParam, IOrigemInfo
	{
		public string NomeEstacao { get; set; }
		public string RotuloOrigem { get; set; }
		public bool InserirMensagemNotificacao { get; set; } = true;
		public OrigemOperacao OrigemOperacao { get; set; } = OrigemOperacao.Desktop;
	}
}
