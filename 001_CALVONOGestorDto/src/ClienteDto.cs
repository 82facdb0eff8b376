namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// DTO com os dados cadastrais do cliente proprietário da assinatura.
    /// </summary>
    public class ClienteDto
    {
        /// <summary>
        /// Código do cliente.
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Código do cliente principal (matriz).
        /// </summary>
        public int? CodigoPai { get; set; }

        /// <summary>
        /// Código do segmento.
        /// </summary>
        public int? CodigoSegmento { get; set; }

        /// <summary>
        /// Nome (fantasia).
        /// </summary>
        public string? Nome { get; set; }

        /// <summary>
        /// Razão social.
        /// </summary>
        public string? RazaoSocial { get; set; }

        /// <summary>
        /// E-mail.
        /// </summary>
        public string? Email { get; set; }

        /// <summary>
        /// Senha.
        /// </summary>
        public string? Pass { get; set; }

        /// <summary>
        /// Documento principal (CPF/CNPJ).
        /// </summary>
        public string? DocumentoPrincipal { get; set; }

        /// <summary>
        /// Documento secundário (RG/IE).
        /// </summary>
        public string? DocumentoSecundario { get; set; }

        /// <summary>
        /// CEP.
        /// </summary>
        public string? EndCep { get; set; }

        /// <summary>
        /// Logradouro.
        /// </summary>
        public string? EndLogradouro { get; set; }

        /// <summary>
        /// Número.
        /// </summary>
        public string? EndNumero { get; set; }

        /// <summary>
        /// Complemento.
        /// </summary>
        public string? EndComplemento { get; set; }

        /// <summary>
        /// Bairro.
        /// </summary>
        public string? EndBairro { get; set; }

        /// <summary>
        /// Cidade.
        /// </summary>
        public string? EndCidade { get; set; }

        /// <summary>
        /// Estado (UF).
        /// </summary>
        public string? EndEstado { get; set; }

        /// <summary>
        /// País.
        /// </summary>
        public string? Pais { get; set; }

        /// <summary>
        /// Telefone 1.
        /// </summary>
        public string? Telefone01 { get; set; }

        /// <summary>
        /// Telefone 2.
        /// </summary>
        public string? Telefone02 { get; set; }

        /// <summary>
        /// Telefone 3.
        /// </summary>
        public string? Telefone03 { get; set; }

        /// <summary>
        /// Latitude.
        /// </summary>
        public decimal Lat { get; set; }

        /// <summary>
        /// Longitude.
        /// </summary>
        public decimal Lon { get; set; }

        /// <summary>
        /// Data de nascimento ou de abertura da empresa.
        /// </summary>
        public System.DateTime? DataNascimentoAbertura { get; set; }

        /// <summary>
        /// Data do cadastro.
        /// </summary>
        public System.DateTime DataInsert { get; set; }

        /// <summary>
        /// Detalhes operacionais do cliente.
        /// </summary>
        public ClienteDetalheDto ClienteDetalhe { get; set; }
    }
}
