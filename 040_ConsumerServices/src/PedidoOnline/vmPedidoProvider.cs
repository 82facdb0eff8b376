namespace Consumer.Services.PedidoOnline
{    
    /// <summary>
    /// ViewModel para log apenas. Não pode ser alterado pois está sendo gravado na base de dados historico.
    /// </summary>
    public class vmPedidoProvider
    {        
        /// <summary>
        /// Property names and types are part of the stored log format, so renaming or removing one
        /// breaks reading old records.
        /// </summary>
        public string Provider { get; set; }
        public string CNPJ { get; set; }
        public string MerchantId { get; set; }
        public string OriginalId { get; set; }
        public string DisplayId { get; set; }
        public bool Cancelado { get; set; }
        public bool PermiteEntrega { get; set; }
    }
}
