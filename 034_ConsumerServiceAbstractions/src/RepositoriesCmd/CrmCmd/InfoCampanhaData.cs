/*
 * Mutable data carrier holding a date, three integer counts and a decimal sum, with no logic.
 */
using System;
namespace Consumer.ServiceAbstractions.RepositoriesCmd.CrmCmd
{
    public class InfoCampanhaData
    {
        public DateTime DataEnvio { set; get; }
        public int NumeroClientes { set; get; }
        public int NumeroEnvios { set; get; }
        public int NumeroPedidos { set; get; }
        /// <summary>
        /// Decimal keeps summed amounts exact, avoiding binary floating-point rounding.
        /// </summary>
        public decimal SomaValorTotal { set; get; }
    }
}
