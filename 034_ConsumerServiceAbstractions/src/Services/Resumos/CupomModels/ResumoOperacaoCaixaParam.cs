/*
 * Adds no members to ResumoCupomBaseParam, only a distinct type name.
 */
namespace Consumer.ServiceAbstractions.Services.Resumos.CupomModels
{
    public class ResumoOperacaoCaixaParam : ResumoCupomBaseParam
    {
        public ResumoOperacaoCaixaParam()
        {
        }
    }
}
