/*
 * Declares a customer form model whose attributes make Nome and Telefone required and cap the
 * length of several text fields; the other fields are optional.
 */
using Consumer.Resources.Mobile.Comanda;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Models
{
    public class ClienteViewModel
    {
        [Display(Name = "Codigo", ResourceType = typeof(ClienteViewModelRes))]
        public int Codigo { get; set; }

        [Required]
        [Display(Name = "Nome", ResourceType = typeof(ClienteViewModelRes))]
        [StringLength(80)]
        public string Nome { get; set; }

        /// <summary>
        /// DataType only chooses an editor template and input hint and does not reject a malformed
        /// address, so only the 80-character limit is checked here.
        /// </summary>
        [Display(Name = "Email", ResourceType = typeof(ClienteViewModelRes))]
        [DataType(DataType.EmailAddress)]
        [StringLength(80)]
        public string Email { get; set; }

        /// <summary>
        /// With no Display attribute, the label falls back to the property name Telefone.
        /// </summary>
        [Required]
        [DataType(DataType.PhoneNumber)]
        [StringLength(15)]
        public string Telefone { get; set; }

        [DataType(DataType.PostalCode)]
        [Display(Name = "Cep", ResourceType = typeof(ClienteViewModelRes))]
        [StringLength(9)]
        public string Cep { get; set; }

        /// <summary>
        /// Logradouro, Complemento, Bairro, Cidade and Estado carry no StringLength, so their
        /// length is not checked at this layer.
        /// </summary>
        [Display(Name = "Logradouro", ResourceType = typeof(ClienteViewModelRes))]
        public string Logradouro { get; set; }

        [Display(Name = "Numero", ResourceType = typeof(ClienteViewModelRes))]
        [StringLength(10)]
        public string Numero { get; set; }

        [Display(Name = "Complemento", ResourceType = typeof(ClienteViewModelRes))]
        public string Complemento { get; set; }

        [Display(Name = "Bairro", ResourceType = typeof(ClienteViewModelRes))]
        public string Bairro { get; set; }

        [Display(Name = "Cidade", ResourceType = typeof(ClienteViewModelRes))]
        public string Cidade { get; set; }

        [Display(Name = "Estado", ResourceType = typeof(ClienteViewModelRes))]
        public string Estado { get; set; }
    }
}
