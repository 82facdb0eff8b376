namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// ViewModel com os dados cadastrais do cliente (par em inglês de <see cref="ClienteDto"/>).
    /// </summary>
    public class CustomerViewModel
    {
        /// <summary>
        /// Código do cliente.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Código do cliente principal (matriz).
        /// </summary>
        public int? MainCustomerId { get; set; }

        /// <summary>
        /// Código do segmento.
        /// </summary>
        public int? SegmentId { get; set; }

        /// <summary>
        /// Nome (fantasia).
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// Razão social.
        /// </summary>
        public string? CompanyName { get; set; }

        /// <summary>
        /// E-mail.
        /// </summary>
        public string? Email { get; set; }

        /// <summary>
        /// Documento principal (CPF/CNPJ).
        /// </summary>
        public string? MainDocument { get; set; }

        /// <summary>
        /// Documento secundário (RG/IE).
        /// </summary>
        public string? SecondaryDocument { get; set; }

        /// <summary>
        /// CEP.
        /// </summary>
        public string? AddressZipCode { get; set; }

        /// <summary>
        /// Logradouro.
        /// </summary>
        public string? Address { get; set; }

        /// <summary>
        /// Número.
        /// </summary>
        public string? AddressNumber { get; set; }

        /// <summary>
        /// Complemento.
        /// </summary>
        public string? AddressComplement { get; set; }

        /// <summary>
        /// Bairro.
        /// </summary>
        public string? AddressDistrict { get; set; }

        /// <summary>
        /// Cidade.
        /// </summary>
        public string? AddressCity { get; set; }

        /// <summary>
        /// Estado (UF).
        /// </summary>
        public string? AddressState { get; set; }

        /// <summary>
        /// País.
        /// </summary>
        public string? Country { get; set; }

        /// <summary>
        /// Telefone 1.
        /// </summary>
        public string? Phone01 { get; set; }

        /// <summary>
        /// Telefone 2.
        /// </summary>
        public string? Phone02 { get; set; }

        /// <summary>
        /// Telefone 3.
        /// </summary>
        public string? Phone03 { get; set; }

        /// <summary>
        /// Latitude.
        /// </summary>
        public decimal? Lat { get; set; }

        /// <summary>
        /// Longitude.
        /// </summary>
        public decimal? Lon { get; set; }

        /// <summary>
        /// Data de nascimento ou de abertura da empresa.
        /// </summary>
        public System.DateTime? DateBirthOpening { get; set; }

        /// <summary>
        /// Data do cadastro.
        /// </summary>
        public System.DateTime CreatedAt { get; set; }

        /// <summary>
        /// Detalhes operacionais do cliente.
        /// </summary>
        public CustomerDetailViewModel? CustomerDetail { get; set; }
    }
}
