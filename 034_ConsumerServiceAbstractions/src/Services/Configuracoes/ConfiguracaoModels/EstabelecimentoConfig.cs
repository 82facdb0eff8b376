/*
 * Holds the business identity and address: trade and legal names, tax ids, phone, street data and
 * the state and city codes. Each string carries a StringLength cap that is checked only where
 * DataAnnotations validation runs, so text assigned directly is not cut. The two codes are
 * nullable ints with no length rule.
 */
using System.ComponentModel.DataAnnotations;
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class EstabelecimentoConfig
    {
        [StringLength(255)]
        public string NomeEstabelecimento { get; set; }

        [StringLength(255)]
        public string RazaoSocial { get; set; }

        /// <summary>
        /// Capped at 20 characters, enough for a formatted CNPJ of 18.
        /// </summary>
        [StringLength(20)]
        public string Cnpj { get; set; }

        [StringLength(20)]
        public string Ie { get; set; }

        [StringLength(30)]
        public string Telefone { get; set; }

        [StringLength(255)]
        public string Endereco { get; set; }

        [StringLength(10)]
        public string Numero { get; set; }

        [StringLength(50)]
        public string Complemento { get; set; }

        [StringLength(255)]
        public string Bairro { get; set; }

        [StringLength(255)]
        public string Cidade { get; set; }

        /// <summary>
        /// Capped at 2 characters for the state abbreviation.
        /// </summary>
        [StringLength(2)]
        public string UF { get; set; }

        /// <summary>
        /// Capped at 9 characters, which fits a CEP written with its hyphen.
        /// </summary>
        [StringLength(9)]
        public string Cep { get; set; }

        /// <summary>
        /// Nullable; null when the code has not been filled in.
        /// </summary>
        public int? CodigoUF { get; set; }

        public int? CodigoMunicipio { get; set; }
    }
}
