namespace Consumer.Auth.Provider
{
    /// <summary>
    /// Endereço da API de autenticação (inclui /api/v1).
    /// </summary>
    public class AuthSettings
    {
        public string AuthApiAddress { get; set; }
    }
}
