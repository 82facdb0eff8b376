/*
 * Carries the outcome of an authentication check: a success flag, a message and, through Acesso,
 * the logged-in user's and contact's codes, contact name and type.
 */
namespace Consumer.ServiceAbstractions.Services.Credenciais.AcessoModels
{
    public class AcessoInfo
    {
        public int CodigoUsuario { get; set; }
        public int CodigoContatoLogado { get; set; }
        public string NomeContatoLogado { get; set; }
        public string Tipo { get; set; }
    }

    public class AutenticacaoInfo
    {
        public bool Autenticado { get; set; }
        public string Mensagem { get; set; }
        /// <summary>
        /// A separate object, so a reader must check it for null before reading the user and
        /// contact fields.
        /// </summary>
        public AcessoInfo Acesso { get; set; }
    }
}
