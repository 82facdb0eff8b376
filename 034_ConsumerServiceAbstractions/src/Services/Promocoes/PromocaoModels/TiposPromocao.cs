/*
 * Enumerates promotion kinds; the three primary members carry Description texts, and two aliases
 * reuse their values.
 */
using System.ComponentModel;

namespace Consumer.ServiceAbstractions.Services.Promocoes.PromocaoModels
{
    public enum TiposPromocao
    {
        [Description("Desconto")]
        Desconto = 0,
        [Description("Valor")]
        Valor = 1,
        [Description("Item Grátis")]
        ItemGratis = 2,
        /// <summary>
        /// Percentual equals Desconto (0) and PrecoFixo equals Valor (1), so converting value 0 or
        /// 1 to a name may yield either name.
        /// </summary>
        Percentual = Desconto,
        PrecoFixo = Valor
    }
}
