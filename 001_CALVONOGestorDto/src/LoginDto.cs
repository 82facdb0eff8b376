namespace CALVONO.Gestor.Dto
{
    /// <summary>
    /// DTO que transporta credenciais de autenticação (email e senha).
    /// </summary>
    public class LoginDto
    {
        /// <summary>
        /// Email do usuário que solicita autenticação.
        /// </summary>
        public string Email { get; set; } = null!;

        /// <summary>
        /// Senha correspondente ao email.
        ///
        /// Observação: por segurança, nunca deixe este campo preenchido em repositórios
        /// ou em construções de exemplo dentro do código fonte.
        /// </summary>
        public string Senha { get; set; } = null!;
    }
}
