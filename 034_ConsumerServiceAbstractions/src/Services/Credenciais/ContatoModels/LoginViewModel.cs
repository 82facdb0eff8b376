/*
 * Models for user data in two sizes: a short one without credentials and a full one used for login
 * input.
 */
namespace Consumer.ServiceAbstractions.Services.Credenciais.ContatoModels
{
    public class UsuarioInfoViewModel
    {
        public int Codigo { get; set; }
        public string Login { get; set; }
        public string Nome { get; set; }
    }

    /// <summary>
    /// Adds a password, a remember-password flag, a type and a contact code to the fields of
    /// UsuarioInfoViewModel.
    /// </summary>
    public class UsuarioViewModel
    {
        public int Codigo { get; set; }
        public string Login { get; set; }
        public string Senha { get; set; }
        public bool MemorizarSenha { get; set; }
        public string Tipo { get; set; }
        public string Nome { get; set; }
        public int CodigoContato { get; set; }
    }
}
