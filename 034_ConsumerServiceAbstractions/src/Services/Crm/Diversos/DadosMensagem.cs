/*
 * Values used to fill a campaign message for one phone number. Every field except Telefone shares
 * its name with a token in CampanhaVariaveis, and the nullable ones may be absent.
 */
using System;

namespace Consumer.ServiceAbstractions.Services.Crm.Diversos;

public class DadosMensagem
{
    public string Telefone { get; set; }
    public int? CodigoPedido { get; set; }
    public string NomeCliente { get; set; }
    public string PrimeiroNome { get; set; }
    public string ProdutoPreferido { get; set; }
    public DateTime? UltimaCompra { get; set; }
    public string LinkCardapio { get; set; }
    /// <summary>
    /// This field is not nullable, so an unset balance reads as zero.
    /// </summary>
    public decimal SaldoCashBackConsumer { get; set; }
}
