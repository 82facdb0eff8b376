/*
 * Parameters for a payment exclusion: the fields inherited from BaseParam plus a cash-movement
 * note. The two-argument constructor sets the inherited CodigoUsuario along with the note.
 */
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Financas.PagamentoModels
{
    public class ExclusaoPagamentoParam : BaseParam
    {
        public string ObsMovimentacaoCaixa { get; set; }

        public ExclusaoPagamentoParam() { }

        public ExclusaoPagamentoParam(int codUsuario, string obsMovimento)
        {
            CodigoUsuario = codUsuario;
            ObsMovimentacaoCaixa = obsMovimento;
        }
    }
}
