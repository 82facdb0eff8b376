namespace Consumer.Services.Fiscal.NFCe
{
    /// <summary>
    /// Modos de entrada do NeverStop
    /// </summary>
    public class ModosEntradaNeverStop
    {
        /// <summary>
        /// Modo de entrada que representa uma contingência offline.
        /// </summary>
        public static string ContingenciaOffLine => "CONTINGENCIAOFFLINE";

        /// <summary>
        /// Modo de entrada que representa uma NFC-e emitida normalmente.
        /// </summary>
        public static string Normal => "NORMAL";
    }
}
