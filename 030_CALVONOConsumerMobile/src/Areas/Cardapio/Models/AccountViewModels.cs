/*
 * Form models for the Cardapio login screen, whose labels come from the LoginViewModelRes resource
 * class under keys equal to the property names. Both classes hold the same five strings.
 * LoginViewModel requires Nome, Telefone and Email and leaves Cep and Numero optional, while
 * LoginOpcionalViewModel requires none, so a post with every field empty still validates.
 */
using CALVONO.Consumer.Data.Entities;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace CALVONO.Consumer.Mobile.Areas.Cardapio.Models {
    public class LoginViewModel {
        [Required]
        [Display(Name = "Nome", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.LoginViewModelRes))]
        public string Nome { get; set; }

        /// <summary>
        /// DataType only hints how the value is shown or edited and adds no format check, so any
        /// non-empty text passes.
        /// </summary>
        [Required]
        [Display(Name = "Telefone", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.LoginViewModelRes))]
        [DataType(DataType.PhoneNumber)]
        public string Telefone { get; set; }

        /// <summary>
        /// EmailAddress is likewise only a hint here: these attributes accept a value without an @
        /// once it is non-empty.
        /// </summary>
        [Required]
        [Display(Name = "Email", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.LoginViewModelRes))]
        [DataType(DataType.EmailAddress)]
        public string Email { get; set; }

        [Display(Name = "Cep", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.LoginViewModelRes))]
        [DataType(DataType.PhoneNumber)]
        public string Cep { get; set; }

        [Display(Name = "Numero", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.LoginViewModelRes))]
        [DataType(DataType.PhoneNumber)]
        public string Numero { get; set; }

    }

    public class LoginOpcionalViewModel {
        [Display(Name = "Nome", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.LoginViewModelRes))]
        public string Nome { get; set; }

        [Display(Name = "Telefone", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.LoginViewModelRes))]
        [DataType(DataType.PhoneNumber)]
        public string Telefone { get; set; }

        [Display(Name = "Email", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.LoginViewModelRes))]
        [DataType(DataType.EmailAddress)]
        public string Email { get; set; }

        [Display(Name = "Cep", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.LoginViewModelRes))]
        [DataType(DataType.PhoneNumber)]
        public string Cep { get; set; }

        [Display(Name = "Numero", ResourceType = typeof(global::Consumer.Resources.Mobile.Cardapio.Models.LoginViewModelRes))]
        [DataType(DataType.PhoneNumber)]
        public string Numero { get; set; }

    }
}
