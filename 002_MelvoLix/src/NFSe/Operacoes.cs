namespace MelvoLix.NFSe
{
    /// <summary>
    /// Holds the letter codes for the Operacao field of ConteudoEmissao; the values are fixed
    /// strings sent to the gateway as they are.
    /// </summary>
    public struct Operacoes
    {
        /// <summary>
        /// A - Sem Dedução
        /// </summary>
        public static string SemDeducao => "A";

        /// <summary>
        /// B - Com Dedução de Materiais
        /// </summary>
        public static string ComDeducaoMateriais => "B";

        /// <summary>
        /// C - Imune ou isenta de ISSQN
        /// </summary>
        public static string ImuneIsentaISSQN => "C";

        /// <summary>
        /// D - Devolução/Simples Remessa
        /// </summary>
        public static string DevolucaoSimplesRemessa => "D";

        /// <summary>
        /// J - Intermediação
        /// </summary>
        public static string Intermediacao => "J";
    }
}
