/*
 * Print settings for one kitchen: printer name, network IP and port, column width, font choices,
 * and flags for auto-printing, closing after printing, a trailing line break and text-only output.
 */
namespace Consumer.ServiceAbstractions.Services.Geral.CozinhaModels;

public class CozinhaInfo
{
    public int Codigo { get; set; }

    public string Descricao { get; set; }

    public string Impressora { get; set; }

    public int Porta { get; set; }

    public string IP { get; set; }

    public int ColunasImpressao { get; set; }

    public string TamanhoFonte { get; set; }

    public bool FecharAoImprimir { get; set; }

    public bool AutoImprimirCozinha { get; set; }

    /// <summary>
    /// Adiciona quebra de linha ao final do pedido.
    /// </summary>
    public bool QuebraLinhaFinal { get; set; }

    public string Fonte { get; set; }

    public bool SomenteTexto { get; set; }
}
