/*
 * Extends ResumoCupomBaseParam with a forced grouping flag, a header flag and an optional fiado
 * contact code.
 */
namespace Consumer.ServiceAbstractions.Services.Resumos.CupomModels
{
    public class ResumoContaParam : ResumoCupomBaseParam
    {
        public bool ForcarAgrupamento { get; set; }
        public bool IncluirCabecalho { get; set; }
        public int? CodigoContatoFiado { get; set; }

        public ResumoContaParam()
        {
        }
    }
}
