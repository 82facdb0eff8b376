namespace Consumer.Services.Fiscal
{
    /// <summary>
    /// Filtros para Reclassificação
    /// </summary>
    public class FiltrosDataReclassificacao
    {
        /// <summary>
        /// Data de Início
        /// </summary>
        public static string Inicio => "Inicio";

        /// <summary>
        /// Data de Término
        /// </summary>
        public static string Termino => "Termino";
    }
}
