/*
 * Holds the support e-mail account as a single read-only value.
 */
namespace Consumer.Common
{
    public static class MailConstantes
    {
        // Contas de e-mail
        public static string Suporte
        {
            get { return "suporte@software.example"; }
        }
    }
}
