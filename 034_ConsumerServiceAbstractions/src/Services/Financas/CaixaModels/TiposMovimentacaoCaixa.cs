/*
 * Single-letter codes for cash movement types, each labeled by a Description attribute.
 */
using System.ComponentModel;

namespace Consumer.ServiceAbstractions.Services.Financas.CaixaModels
{
    /// <summary>
    /// The codes are static fields, not constants, so they cannot appear in switch case labels or
    /// attribute arguments.
    /// </summary>
    public class TiposMovimentacaoCaixa
    {
        /// <summary>
        /// The label is read only through reflection on the Description attribute.
        /// </summary>
        [Description("Entrada - Acréscimo")]
        public static string EntradaAcrescimo = "A";

        [Description("Saída - Sangria")]
        public static string SaidaSangria = "S";

        [Description("Saída - Exclusão/Estorno")]
        public static string SaidaExclusaoEstorno = "E";

        [Description("Saída - Despesa")]
        public static string SaidaDespesa = "D";
    }
}
