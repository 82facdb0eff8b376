namespace DeliveryIntegration.Service.Didi.Services
{
    /// <summary>
    /// Mensagens de falha de token mostradas ao usuário pela integração 99Food.
    /// </summary>
    internal static class Mensagens
    {
        public const string FalhaTokenApiOrderIntegration = "Não foi possível obter o token de acesso à central de pedidos.";
        public const string FalhaTokenApiDidiFood = "Não foi possível obter o token de acesso à 99Food.";
    }
}
