/*
 * Update request that extends BaseParam with an origin text.
 */
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.ServiceAbstractions.Services.Geral.MeldaNiaGuideModels;

public class AtualizacaoParam : BaseParam
{
    public string Origem { get; set; }
}
