/*
 * Holds three totals for campaign sends: campaigns, segments and clients.
 */
namespace Consumer.ServiceAbstractions.RepositoriesCmd.CrmCmd
{
    public class InfoCampanhaEnvio
    {
        public int NumeroCampanhas { get; set; }
        public int NumeroSegmentos { get; set; }
        public int NumeroClientes { get; set; }
    }
}
