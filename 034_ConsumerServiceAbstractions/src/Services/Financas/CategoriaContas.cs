/*
 * Fixed account category codes exposed as getter-only static properties returning 1, 2 and 3.
 */
namespace Consumer.ServiceAbstractions.Services.Financas
{
    public static class CategoriaContas
    {
        public static int RecebimentoVendas { get => 1; }
        public static int RecebimentoFiado { get => 2; }
        public static int OutrasReceitas { get => 3; }
    }
}
