/*
 * Batch options with a count and an optional last code of the same long type as
 * NFInfoConsolidacao.Codigo.
 */
namespace Consumer.ServiceAbstractions.Services.Fiscal.NFeNFCeModels
{
    public class PesquisaConsolidacaoOpcoes
    {
        public int Quantidade { get; set; }
        public long? UltimoCodigo { get; set; }
    }
}
