/*
 * Describes a customer: name fields, two documents, two phones, push id, birth or opening date,
 * sex code, insert date and a main address held as an MdEnderecoEntregaDto.
 */
using System;

namespace MeldaNia.Dto
{
    /// <summary> Classe DTO de Cliente </summary>
    /// <remarks>Gerada pelo Gerador de Código</remarks>
    [Serializable]
    public class MdClienteDto
    {
        #region Código Classe

        public long Codigo { get; set; }
        public string Nome { get; set; }
        public string RazaoSocialSobrenome { get; set; }
        public string Email { get; set; }
        public string DocumentoPrincipal { get; set; }
        public string DocumentoSecundario { get; set; }
        public string Telefone01 { get; set; }
        public string Telefone02 { get; set; }
        public string IdPushMessaging { get; set; }
        public DateTime? DataNascimentoAbertura { get; set; }
        public string Sexo { get; set; }
        /// <summary>
        /// Not nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime DataInsert { get; set; }
        /// <summary>
        /// No initializer, so null until assigned.
        /// </summary>
        public MdEnderecoEntregaDto MdEnderecoPrincipalDto { get; set; }

        #endregion Código Classe
    }
}
