/*
 * Reversal parameters that add a free-text note to the members inherited from OrigemBaseParam.
 */
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Financas.ContaCorrenteModels
{
    public class EstornoParam : OrigemBaseParam
    {
        public string Observacao { get; set; }
    }
}
