using System.Collections.Generic;

namespace CALVONO.Consumer.Mobile
{
    /// <summary>
    /// Avisos do processo inteiro: mesas chamando o garçom e cozinhas com itens prontos.
    /// </summary>
    public static class AppSettings
    {
        public static List<int> MesasChamando { get; } = new List<int>();

        public static List<int> ItensProntosParaEntrega { get; } = new List<int>();
    }
}
