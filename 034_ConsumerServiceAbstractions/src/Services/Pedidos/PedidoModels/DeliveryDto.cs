/*
 * Delivery record for an order. It holds the customer name, three phones, the address parts,
 * freight, a status, the contact and document numbers, a reference, the delivery type, an app
 * identifier, coordinates, and timestamps for dispatch, delivery, pickup, preparation and
 * forecasts. The StringLength attributes set each text's maximum for validation, for example 9
 * characters for Cep and 2 for UF.
 */
using CALVONO.Common;
using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels
{
    [Serializable]
    public class DeliveryDto
    {
        [Key]
        public int Codigo { get; set; }
        [StringLength(80)]
        public string Nome { get; set; }
        [StringLength(15)]
        public string FonePrincipal { get; set; }
        [StringLength(15)]
        public string FoneRecados { get; set; }
        [StringLength(15)]
        public string FoneCelular { get; set; }
        [StringLength(80)]
        public string Endereco { get; set; }
        [StringLength(60)]
        public string Bairro { get; set; }
        [StringLength(50)]
        public string Cidade { get; set; }
        [StringLength(9)]
        public string Cep { get; set; }
        [StringLength(2)]
        public string UF { get; set; }
        public decimal? Frete { get; set; }
        /// <summary>
        /// Limited to one character, so the status is stored as a single-character code.
        /// </summary>
        [StringLength(1)]
        public string Status { get; set; }
        [StringLength(255)]
        public string Observacao { get; set; }
        public int? CodigoContato { get; set; }
        [StringLength(18)]
        public string CnpjOuCpf { get; set; }
        [StringLength(20)]
        public string RgOuIe { get; set; }
        [StringLength(150)]
        public string Complemento { get; set; }
        [StringLength(250)]
        public string Referencia { get; set; }
        /// <summary>
        /// Stored next to TipoEntregaEnum; this one is a nullable int code.
        /// </summary>
        public int? CodigoTipoEntrega { get; set; }
        [StringLength(10)]
        public string Numero { get; set; }
        public DateTime? SaiuEntregaEm { get; set; }
        public DateTime? EntregueEm { get; set; }
        public DateTime? RetiradoEm { get; set; }
        public int? CodigoTaxaEntrega { get; set; }
        public int? CodigoEndereco { get; set; }
        [StringLength(36)]
        public string IdentificadorApp { get; set; }
        public bool Agendado { get; set; }
        /// <summary>
        /// Lat and Lon are nullable, so a delivery may have no coordinates.
        /// </summary>
        public double? Lat { get; set; }
        public double? Lon { get; set; }
        /// <summary>
        /// Non-nullable enum, so an unset value reads as the enum's zero member.
        /// </summary>
        public EntregaTipos TipoEntregaEnum { get; set; }

        public DateTime? PreparoPrevistoEm { get; set; }
        public DateTime? PreparoIniciadoEm { get; set; }
        public DateTime? EntregaPrevistaEm { get; set; }
        public DateTime? ProntoParaRetiradaEm { get; set; }
        public DateTime? RetiradaPrevistaEm { get; set; }
    }
}
