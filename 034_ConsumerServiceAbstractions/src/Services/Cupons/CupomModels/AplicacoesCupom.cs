using CALVONO.Consumer.Data.Entities;

namespace Consumer.ServiceAbstractions.Services.Cupons.CupomModels
{
    /// <summary>
    /// Exposed as properties that return the same literals, so callers compare against these texts.
    /// </summary>
    public static class AplicacoesCupom
    {
		/// <summary>
		/// Aplicação YNVASOES01: Cupons de desconto no valor dos itens.
        /// Ex.: Pizzas, lanches, sushis, skibs etc
		/// </summary>
		public static string ValorItens => "Valor dos Itens";

		/// <summary>
		/// Aplicação YNVASOES02: Cupons de desconto para gratuidade na entrega
		/// </summary>
		public static string ValorEntrega => "Valor da Entrega";

		/// <summary>
		/// Aplicação YNVASOES03: Cupons de desconto no valor total da venda.
		/// O valor total será composto pelo valor dos itens + valor da entrega + valor do serviço
		/// </summary>
		public static string ValorTotal => "Valor Total";
	}    
}
