namespace MeldaNia.Provider.Models.Merchants
{
    public class MerchantDeliveryAreaConfiguration
    {
        /// <summary>
        /// Busca o endereço do cliente para obter o bairro e a localidade do cliente em cima das cotações cadastradas para calcular a taxa de entrega
        /// </summary>
        public bool EnableByRegion { get; set; }
        
        /// <summary>
        /// Obriga o cadastro de cotação por bairro somente quando integra o cep do cliente existir múltiplas cotações
        /// </summary>
        public bool EnableOptionalZipCode { get; set; }
    }
}
