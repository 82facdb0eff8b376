/*
 * Order shape that implements IPedidoMinimo directly instead of deriving from PedidoBase. Codigo
 * is nullable here, so an instance can exist without a key, and it adds client name and phone
 * text, a mobile-inclusion flag, an error text and CardapioDigitalSenha.
 */
using CALVONO.Common;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
	public class PedidoMobileModel : IPedidoMinimo
    {
		[Key]
		public int? Codigo { get; set; }
		public int? Numero { get; set; }
		public int? Senha { get; set; }
		[StringLength(50)]
		public string Observacao { get; set; }

		/// <summary>
		/// Tag, Observacao and the people count follow the same validation rules as in PedidoBase.
		/// </summary>
		[Required, StringLength(4)]
		public string Tag { get; set; }
		public PedidosTipo TipoEnum { get; set; }
		public PedidoOrigens OrigemEnum { get; set; }
		public bool EmFechamento { get; set; }
		[Range(1, 99)]
		public int QuantidadePessoas { get; set; }
		public int? CodigoUsuarioCriador { get; set; }
		public int? CodigoColaborador { get; set; }
        public int? CodigoContatoCliente { get; set; }
		public string NomeTelefoneCliente { get; set; }
		public bool ClienteIncluidoMobile { get; set; }
		public string ErroEnvio { get; set; }
		public string CardapioDigitalSenha { get; set; }
	}
}
