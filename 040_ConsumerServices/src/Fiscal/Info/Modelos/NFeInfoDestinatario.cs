using CALVONO.Common.Extensions;
using System.ComponentModel.DataAnnotations;

namespace Consumer.Services.Fiscal.Info.Modelos
{
    /// <summary>
    /// Recipient data for the invoice. Length limits are enforced only when DataAnnotations
    /// validation runs; the mapping methods copy values without checking them. E02_CNPJ, E03_CPF
    /// and E03a_idEstrangeiro are separate fields, and nothing in this class requires that exactly
    /// one of them is filled. Nullable numeric fields let "not informed" stay distinct from zero.
    /// </summary>
    public class NFeInfoDestinatario
    {
        #region Identificador da tag destinatario
        /// <summary>
        /// Código da entidade (sem DV)
        /// </summary>
        public long? Codigo { get; set; }
        /// <summary>
        /// Seqüencial para diferenciar endereço de destino
        /// </summary>
        public int? CodContato { get; set; }
        #endregion
        
        /// <summary>
        /// CNPJ do destinatário
        /// </summary>
        [StringLength(14)]
        public string E02_CNPJ { get; set; }
        /// <summary>
        /// CPF do destinatário
        /// </summary>
        [StringLength(11)]
        public string E03_CPF { get; set; }
        /// <summary>
        /// Identificação do destinatário no caso de comprador estrangeiro
        /// </summary>
        [StringLength(20)]
        public string E03a_idEstrangeiro { get; set; }
        /// <summary>
        /// Razão Social ou Nome do destinatário
        /// </summary>
        [StringLength(60, MinimumLength = 2)]
        public string E04_xNome { get; set; }
        /// <summary>
        /// Logradouro
        /// </summary>
        [StringLength(60, MinimumLength = 2)]
        public string E06_xLgr { get; set; }
        /// <summary>
        /// Número
        /// </summary>
        [StringLength(60)]
        public string E07_nro { get; set; }
        /// <summary>
        /// Complemento
        /// </summary>
        [StringLength(60)]
        public string E08_xCpl { get; set; }
        /// <summary>
        /// Bairro
        /// </summary>
        [StringLength(60)]
        public string E09_xBairro { get; set; }
        /// <summary>
        /// Código do município do destinatário
        /// </summary>
        public int? E10_cMun { get; set; }
        /// <summary>
        /// Nome do município do destinatário
        /// </summary>
        [StringLength(60, MinimumLength = 2)]
        public string E11_xMun { get; set; }
        /// <summary>
        /// Sigla da UF do destinatário
        /// </summary>
        [StringLength(2)]
        public string E12_UF { get; set; }
        /// <summary>
        /// CEP
        /// </summary>
        [StringLength(8)]
        public string E13_CEP { get; set; }
        /// <summary>
        /// Telefone do destinatário
        /// </summary>
        [StringLength(14)]
        public string E16_fone { get; set; }
        /// <summary>
        /// Indicador da IE do destinatário
        /// </summary>
        public short? E16a_indIEDest { get; set; }
        /// <summary>
        /// IE do destinatário
        /// </summary>
        [StringLength(14)]
        public string E17_IE { get; set; }
        /// <summary>
        /// email do destinatario
        /// </summary>
        [StringLength(60)]
        public string E19_email { get; set; }
        /// <summary>
        /// Código do País
        /// </summary>
        public int? E14_cPais { get; set; }
        /// <summary>
        /// Nome do País
        /// </summary>
        [StringLength(60)]
        public string E15_xPais { get; set; }
    }
}
