namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// DTO que contém detalhes operacionais do cliente.
    /// </summary>
    public class ClienteDetalheDto
    {
        /// <summary>
        /// Prazo para abertura.
        /// </summary>
        public string? PrazoAbertura { get; set; }

        /// <summary>
        /// Sistema de gestão atual do cliente (ERP, PDV etc.).
        /// </summary>
        public string? SistemaGestaoAtual { get; set; }

        /// <summary>
        /// Número de funcionários.
        /// </summary>
        public string? NumeroFuncionario { get; set; }

        /// <summary>
        /// Indica se o cliente usa mesa/comanda.
        /// </summary>
        public bool? MesaComanda { get; set; }

        /// <summary>
        /// Indica se o cliente realiza deliveries por aplicativo.
        /// </summary>
        public bool? DeliveryPorAplicativo { get; set; }

        /// <summary>
        /// Indica se o delivery é por telefone.
        /// </summary>
        public bool? DeliveryPorTelefone { get; set; }

        /// <summary>
        /// Indica se o cliente possui balcão.
        /// </summary>
        public bool? Balcao { get; set; }

        /// <summary>
        /// Indica se usa módulo fiscal.
        /// </summary>
        public bool? Fiscal { get; set; }
    }
}
