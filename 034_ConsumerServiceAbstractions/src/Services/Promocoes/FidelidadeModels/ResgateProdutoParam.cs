/*
 * Extends BaseParam with three integer codes, for a campaign contact, a collaborator and the
 * product detail involved.
 */
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels
{
    public class ResgateProdutoParam : BaseParam
    {
        public int CodigoCampanhaContato { get; set; }
        public int CodigoColaborador { get; set; }
        public int CodigoProdutoDetalhe { get; set; }

        public ResgateProdutoParam()
        {

        }
    }
}
