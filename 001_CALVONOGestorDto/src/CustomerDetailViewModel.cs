namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// ViewModel que contém detalhes operacionais do cliente.
    /// </summary>
    public class CustomerDetailViewModel
    {
        /// <summary>
        /// Prazo para abertura.
        /// </summary>
        public string? OpeningDeadline { get; set; }

        /// <summary>
        /// Sistema de gestão atual do cliente (ERP, PDV etc.).
        /// </summary>
        public string? CurrentManagementSystem { get; set; }

        /// <summary>
        /// Número de funcionários.
        /// </summary>
        public string? EmployeeNumber { get; set; }

        /// <summary>
        /// Indica se o cliente usa mesa/comanda.
        /// </summary>
        public bool? TableTicket { get; set; }

        /// <summary>
        /// Indica se o cliente realiza deliveries por aplicativo.
        /// </summary>
        public bool? DeliveryByApp { get; set; }

        /// <summary>
        /// Indica se o delivery é por telefone.
        /// </summary>
        public bool? DeliveryByPhone { get; set; }

        /// <summary>
        /// Indica se o cliente possui balcão.
        /// </summary>
        public bool? Balcony { get; set; }

        /// <summary>
        /// Indica se usa módulo fiscal.
        /// </summary>
        public bool? Fiscal { get; set; }
    }
}
