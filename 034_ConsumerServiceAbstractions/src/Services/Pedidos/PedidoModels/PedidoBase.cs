/*
 * Abstract shared shape for order views that implements IPedidoMinimo; subclasses add fields for
 * their own view. Data annotations on several properties set key, display and validation rules
 * that annotation-aware validators apply.
 */
using CALVONO.Common;
using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    [Serializable]
	public abstract class PedidoBase : IPedidoMinimo
    {
		/// <summary>
		/// Marks Codigo as the entity key for tools that read data annotations.
		/// </summary>
		[Key]
		public int Codigo { get; set; }
		public bool Ativo { get; set; }
		public PedidosTipo TipoEnum { get; set; }
		public PedidoOrigens OrigemEnum { get; set; }
		public PedidoSituacoes SituacaoEnum { get; set; }

		[Display(Name = "Data de Abertura")]
		public DateTime AbertoEm { get; set; }
		public DateTime? FechadoEm { get; set; }
		public DateTime? ExcluidoEm { get; set; }

		public int? Numero { get; set; }
		/// <summary>
		/// Validators reject an Observacao longer than 50 characters.
		/// </summary>
		[StringLength(50)]
		public string Observacao { get; set; }
		public int? CodigoContatoFiado { get; set; }
        public int? CodigoContatoCliente { get; set; }

		/// <summary>
		/// Tag must be present and can have at most 4 characters.
		/// </summary>
		[Required, StringLength(4)]
		public string Tag { get; set; }
		public bool EmFechamento { get; set; }
		public int? Senha { get; set; }
		/// <summary>
		/// Duration and its text are plain stored values, unlike MesasAbertas, which works out its
		/// duration from the clock.
		/// </summary>
		public TimeSpan Duracao { get; set; }
		public string DuracaoTexto { get; set; }
		/// <summary>
		/// Only 1 to 99 people pass validation, so the default int value 0 fails it.
		/// </summary>
		[Range(1, 99)]
		public int QuantidadePessoas { get; set; }
		public int? CodigoUsuarioCriador { get; set; }
		public string NomeUsuarioCriador { get; set; }
		public int? CodigoColaborador { get; set; }
		public string NomeColaborador { get; set; }
		public decimal? ValorTotal { get; set; }
	}
}
