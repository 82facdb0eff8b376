/*
 * Three string values under snake_case JSON names, one of them sha256; nothing here parses or
 * checks them.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Financial
{
    public class Metadata
    {
        [JsonPropertyName("total_pedido_associado_ifood")]
        public string TotalPedidoAssociadoIfood { get; set; }

        [JsonPropertyName("sha256")]
        public string Sha256 { get; set; }

        [JsonPropertyName("total_linhas")]
        public string TotalLinhas { get; set; }
    }
}
