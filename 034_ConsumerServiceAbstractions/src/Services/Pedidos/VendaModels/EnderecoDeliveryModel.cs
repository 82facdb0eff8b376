/*
 * Delivery address with an optional code, postal code and street fields, complement and reference
 * text, a fee code and optional coordinates.
 */
namespace Consumer.ServiceAbstractions.Services.Pedidos.VendaModels
{
	public class EnderecoDeliveryModel
	{
		public int? Codigo { get; set; }
		public string Cep { get; set; }
		public string Logradouro { get; set; }
		public string Numero { get; set; }
		public string Bairro { get; set; }
		public string Cidade { get; set; }
		public string UF { get; set; }
		public string Complemento { get; set; }
		public string Referencia { get; set; }
		public int? CodigoTaxaEntrega { get; set; }
		/// <summary>
		/// The coordinates are nullable doubles, so an address can have no geolocation.
		/// </summary>
		public double? Latitude { get; set; }
		public double? Longitude { get; set; }
	}
}
