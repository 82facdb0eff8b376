using System;

namespace Consumer.Services.Fiscal.UFs.SC.Relatorios
{
    /// <summary>
    /// DTO com os dados necessários para exibir um item transferido entre pedidos 
    /// </summary>
    public class ItemTransferidoDto
	{
		/// <summary>
		/// Código que identifica o produto
		/// </summary>
		public int CodigoProdutoDetalhe { get; set; }

		/// <summary>
		/// Nome do produto
		/// </summary>
		public string Nome { get; set; }
		
		/// <summary>
		/// Quantidade do produto
		/// </summary>
		public decimal? Quantidade { get; set; }
		
		/// <summary>
		/// Setado apenas o valor unitário base (sem somar outros descricionais)
		/// </summary>
		public decimal? ValorUnitario { get; set; }
		
		/// <summary>
		/// Data em que o item foi transferido para o pedido de destino
		/// </summary>
		public DateTime TransferidoEm { get; set; }
		
		/// <summary>
		/// Código do pedido de origem 
		/// </summary>
		public int CodPedidoOrigem { get; set; }
		
		/// <summary>
		/// Código do pedido a qual o item foi transferido
		/// </summary>
		public int CodPedidoDestino { get; set; }
	}
}
