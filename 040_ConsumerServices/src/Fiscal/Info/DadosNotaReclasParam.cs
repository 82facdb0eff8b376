/*
 * Adds the reclassification product code to the shared note options.
 */
namespace Consumer.Services.Fiscal.Info
{
    public class DadosNotaReclasParam : DadosNotaParam
    {
        public int CodigoProdutoNFReclas { get; set; }
    }
}
