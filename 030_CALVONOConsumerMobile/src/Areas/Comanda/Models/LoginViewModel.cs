/*
 * Login form model: Login and Password are required for validation, and Password renders as a
 * password field. Each label comes from LoginViewModelRes under a key equal to the property name.
 */
using Consumer.Resources.Mobile.Comanda;
using System.ComponentModel.DataAnnotations;

namespace CALVONO.Consumer.Mobile.Areas.Comanda.Models
{
    public class LoginViewModel
    {
        [Required]
        [Display(Name = nameof(Login), ResourceType = typeof(LoginViewModelRes))]
        public string Login { get; set; }

        [Required]
        [DataType(DataType.Password)]
        [Display(Name = nameof(Password), ResourceType = typeof(LoginViewModelRes))]
        public string Password { get; set; }

        [Display(Name = nameof(RememberMe), ResourceType = typeof(LoginViewModelRes))]
        public bool RememberMe { get; set; }
    }
}
