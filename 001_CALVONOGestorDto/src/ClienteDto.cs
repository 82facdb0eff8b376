/*
 * Holds a client's registration data as plain settable properties with no logic of its own; its
 * fields follow CustomerViewModel in the same order, apart from Pass, which has no counterpart
 * there.
 */
using System;

namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// DTO com os dados cadastrais do cliente (titular da assinatura).
    /// </summary>
    public class ClienteDto
    {
        public int Codigo { get; set; }
        public int? CodigoPai { get; set; }
        public int CodigoSegmento { get; set; }
        public string? Nome { get; set; }
        public string? RazaoSocial { get; set; }
        public string? Email { get; set; }
        public string? Pass { get; set; }
        public string? DocumentoPrincipal { get; set; }
        public string? DocumentoSecundario { get; set; }
        public string? EndCep { get; set; }
        public string? EndLogradouro { get; set; }
        public string? EndNumero { get; set; }
        public string? EndComplemento { get; set; }
        public string? EndBairro { get; set; }
        public string? EndCidade { get; set; }
        public string? EndEstado { get; set; }
        public string? Pais { get; set; }
        public string? Telefone01 { get; set; }
        public string? Telefone02 { get; set; }
        public string? Telefone03 { get; set; }
        /// <summary>
        /// Lat and Lon are decimal here but double in CustomerViewModel, so copying between the two
        /// needs an explicit conversion.
        /// </summary>
        public decimal? Lat { get; set; }
        public decimal? Lon { get; set; }
        public DateTime? DataNascimentoAbertura { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DataInsert { get; set; }
        public ClienteDetalheDto? ClienteDetalhe { get; set; }
    }
}
