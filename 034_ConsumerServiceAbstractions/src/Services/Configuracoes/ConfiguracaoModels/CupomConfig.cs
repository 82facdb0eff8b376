/*
 * Holds the receipt printing options: item grouping, CNPJ display, two free-text messages, the
 * table or tab label, and flags that remove or add lines such as notes, complements, product
 * codes, address and customer CPF. The last two fields turn on a promotional line and hold the
 * address it shows.
 */
namespace Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels
{
    public class CupomConfig
    {
        /// <summary>
        /// Each bool defaults to false, so an unset option means the line keeps its default layout.
        /// </summary>
        public bool AgruparItens { get; set; }
        public bool ExibirCnpj { get; set; }
        public string MensagemCupom1 { get; set; }
        public string MensagemCupom2 { get; set; }
        public string MesaOuComandaDescricao { get; set; }
        public bool RemoverObservacoesCupom { get; set; }
        public bool RemoverComplementosCupom { get; set; }
        public bool ImprimirCodigoProdutoCupomCozinha { get; set; }
        public bool AtivaBuscaPersonalizadaProduto { get; set; }
        public bool ExibirEnderecoCupom { get; set; }
        /// <summary>
        /// The two Exibe flags are separate and may both be on.
        /// </summary>
        public bool ExibeNaoValidoComoRecibo { get; set; }
        public bool ExibeNaoComprovaPagamento { get; set; }
        public bool ExibirCpfCliente { get; set; }
        public bool DivulgarMeldania { get; set; }
        /// <summary>
        /// Only used with DivulgarMeldania; stored as a plain string.
        /// </summary>
        public string EnderecoMeldania { get; set; }
    }
}
