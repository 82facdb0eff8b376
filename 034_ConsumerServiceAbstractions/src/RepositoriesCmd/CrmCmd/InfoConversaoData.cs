using System;
namespace Consumer.ServiceAbstractions.RepositoriesCmd.CrmCmd
{
    /// <summary>
    /// Info de comparação de valores enviados por data
    /// </summary>
    public class InfoConversaoData
    {
        /// <summary>
        /// Campaign conversion figures for one send date.
        /// </summary>
        public DateTime DataEnvio { get; set; }
        public int NumeroClientes { get; set; }
        public int NumeroEnvios { get; set; }
        public int NumeroPedidos { get; set; }
        public decimal SomaValorTotal { get; set; }
    }
}
