namespace CALVONO.Common.Fiscal
{
    /// <summary>
    /// Possíveis versões dos softwares de SAT
    /// </summary>
    public class VersoesSat
    {
        /// <summary>
        /// Versão 0.06 do SAT
        /// </summary>
        public static string V006 { get { return "0.06"; } }
        /// <summary>
        /// Versão 0.07 do SAT
        /// </summary>
        public static string V007 { get { return "0.07"; } }
        /// <summary>
        /// Versão 0.08 do SAT
        /// </summary>
        public static string V008 { get { return "0.08"; } }
    }
}
