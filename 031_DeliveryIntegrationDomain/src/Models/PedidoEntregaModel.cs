/*
 * Delivery-order payload with lowercase Portuguese member names. PedidoEntregaModel is the root,
 * linking the customer and phone, the delivery fee and address with coordinates, items with
 * complements, payment methods and metadata. No class sets defaults, so every list and nested
 * object is null until assigned.
 */
using System.Collections.Generic;

namespace DeliveryIntegration.Domain.Models
{
    public class Cartao
    {
        public string bandeira { get; set; }
    }

    public class Coordenadas
    {
        public double latitude { get; set; }
        public double longitude { get; set; }
    }

    public class Cliente
    {
        public string nome { get; set; }
        public Telefone telefone { get; set; }
    }

    public class Entrega
    {
        /// <summary>
        /// The fee is held as a double, unlike the decimal amounts in PedidoModel.
        /// </summary>
        public double taxaRestaurante { get; set; }
        public EnderecoEntrega enderecoEntrega { get; set; }
    }

    public class EnderecoEntrega
    {
        public string cep { get; set; }
        public string numero { get; set; }
        public string rua { get; set; }
        public string complemento { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public string estado { get; set; }
        public string pais { get; set; }
        public string referencia { get; set; }
        /// <summary>
        /// Double-precision latitude and longitude, whereas Coordinates in PedidoModel uses
        /// decimal.
        /// </summary>
        public Coordenadas coordenadas { get; set; }
    }

    /// <summary>
    /// quantidade is an integer, so fractional amounts can't be carried, unlike Item.Quantity; the
    /// prices are doubles.
    /// </summary>
    public class ItemPedido
    {
        public string id { get; set; }
        public string nome { get; set; }
        public string codigoExterno { get; set; }
        public int quantidade { get; set; }
        public double precoUnitario { get; set; }
        public double preco { get; set; }
        public double precoComplemento { get; set; }
        public double precoTotal { get; set; }
        public List<Complemento> complementos { get; set; }
    }

    public class Metadata
    {
        /// <summary>
        /// Three fixed generic text slots rather than a free dictionary.
        /// </summary>
        public string additionalProp1 { get; set; }
        public string additionalProp2 { get; set; }
        public string additionalProp3 { get; set; }
    }

    /// <summary>
    /// One payment method with its kind, value and optional card brand.
    /// </summary>
    public class Metodo
    {
        public string metodo { get; set; }
        public string tipo { get; set; }
        public double valor { get; set; }
        public Cartao cartao { get; set; }
    }

    public class Complemento
    {
        public string id { get; set; }
        public string nome { get; set; }
        public string codigoExterno { get; set; }
        public int index { get; set; }
        public int quantidade { get; set; }
        public double precoUnitario { get; set; }
        public double preco { get; set; }
    }

    public class Pagamento
    {
        public List<Metodo> metodos { get; set; }
    }

    public class Telefone
    {
        /// <summary>
        /// The phone is split into country, area and number parts, all text, so leading zeros
        /// survive.
        /// </summary>
        public string codigoPais { get; set; }
        public string codigoArea { get; set; }
        public string numero { get; set; }
    }

    public class PedidoEntregaModel
    {
        /// <summary>
        /// Integer order code, unlike the string ids in PedidoModel.
        /// </summary>
        public int codigoPedido { get; set; }
        public Cliente cliente { get; set; }
        public Entrega entrega { get; set; }
        public List<ItemPedido> items { get; set; }
        public Pagamento pagamento { get; set; }
        public Metadata metadata { get; set; }
    }
}
