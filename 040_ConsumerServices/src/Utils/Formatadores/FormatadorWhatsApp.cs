/*
 * Turns an order print summary into one WhatsApp-formatted confirmation text: a header with the
 * order code, optional customer and address blocks, an indented item tree, the money lines, the
 * delivery, payment and notes fields, and a static footer taken from SystemTextMessageService.
 * Bold labels are mostly written as literal asterisks; only the customer label goes through the
 * WhatsApp formatting helper. The result is wrapped in a SingleResponse, and any exception is
 * logged through the optional Logger and returned as an error response instead of being thrown.
 */
using System;
using System.Linq;
using System.Text;
using Consumer.CommonObjects.Responses;
using System.Collections.Generic;
using Consumer.Utils.Extensions.Responses;
using Consumer.Common.Idiomas.Extensions;
using Consumer.Utils.Extensions.Logging;
using Consumer.CommonObjects.Logging;
using Consumer.Common.Formatting;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using Consumer.Services.V20.ChatBots;

namespace Consumer.Services.Utils.Formatadores
{
    /// <summary>
    /// Holds no per-call state apart from the formatting helper, so one instance can format many
    /// summaries.
    /// </summary>
    public class FormatadorWhatsApp
    {
        /// <summary>
        /// Built once in the constructor; here it is used only for the bold "Cliente:" label.
        /// </summary>
        private readonly ITextFormatting formatting;

        /// <summary>
        /// Optional; every use is null-conditional, so when it is unset, failures still become
        /// error responses but nothing is logged.
        /// </summary>
        public ILogger Logger { get; set; }

        public FormatadorWhatsApp()
        {
            formatting = new WhatsAppFormatting();
        }

        #region FluxoPedido

        /// <summary>
        /// resumo and resumo.Pedido must be non-null; otherwise the resulting
        /// NullReferenceException is caught below and comes back as a failed SingleResponse.
        /// </summary>
        public SingleResponse<string> Formatar(ResumoImpressao resumo)
        {
            // Scratch variable reused for the customer line, each formatted item and finally the
            // whole message text.
            string value;
            SingleResponse<string> result;
            try
            {
                var builder = new StringBuilder();
                builder.Append("🔔 " + string.Format("*Pedido Confirmado #{0}*", resumo.Pedido.Codigo));
                if (resumo.Cliente != null)
                {
                    value = resumo.Cliente.Nome + " - " + resumo.Cliente.Telefone;
                    builder.Append(Environment.NewLine);
                    builder.Append(Environment.NewLine);
                    builder.Append(formatting.ToBold("Cliente:") + " ");
                    builder.Append(value);
                }
                // The address block appears only when Logradouro has text; Numero is appended
                // without a check, e.g. "Rua A", "10", Cep "01000-000" gives "*Endereço:* Rua A,
                // 10 - CEP: 01000-000".
                if (resumo.Endereco != null && !string.IsNullOrEmpty(resumo.Endereco.Logradouro))
                {
                    builder.Append(Environment.NewLine);
                    builder.Append(Environment.NewLine);
                    builder.Append("*Endereço:* ");
                    builder.Append(resumo.Endereco.Logradouro + ", " + resumo.Endereco.Numero);
                    if (!string.IsNullOrEmpty(resumo.Endereco.Complemento))
                    {
                        builder.Append(" - (" + resumo.Endereco.Complemento + ")");
                    }
                    if (!string.IsNullOrEmpty(resumo.Endereco.Cep))
                    {
                        builder.Append(" - CEP: " + resumo.Endereco.Cep);
                    }
                    if (!string.IsNullOrEmpty(resumo.Endereco.Bairro))
                    {
                        builder.Append(" - Bairro: " + resumo.Endereco.Bairro);
                    }
                    if (!string.IsNullOrEmpty(resumo.Endereco.Cidade))
                    {
                        // Only Cidade is tested, so UF is appended even when it is empty.
                        builder.Append(" - " + resumo.Endereco.Cidade + "-" + resumo.Endereco.UF);
                    }
                    if (!string.IsNullOrEmpty(resumo.Endereco.Referencia))
                    {
                        builder.Append(" - (" + resumo.Endereco.Referencia + ")");
                    }
                }
                // These two line breaks are written whether or not there are items, so the
                // subtotal always sits below a blank line.
                builder.Append(Environment.NewLine);
                builder.Append(Environment.NewLine);
                var items = resumo.Itens;
                if (items != null && items.Count() > 0)
                {
                    // Renders one item as text: espacos leading spaces, a "Nx " prefix only when
                    // Quantidade is above zero, an optional observation on its own line after four
                    // spaces and an asterisk, then each complement four spaces deeper with its
                    // quantity always shown; e.g. 2 "Pizza" with complement 1 "Borda" at espacos 0
                    // gives "2x Pizza\n    1x Borda\n". Complementos must not be null.
                    Func<ResumoItemPai, int, string> formatarItem = (ResumoItemPai resumopai, int espacos) =>
                     {
                         StringBuilder linhas = new StringBuilder();
                         string texto = new string(' ', espacos);
                         if (resumopai.Quantidade > 0)
                         {
                             texto += string.Format("{0}x ", resumopai.Quantidade);
                         }
                         texto += resumopai.Nome;
                         if (!string.IsNullOrEmpty(resumopai.Observacao))
                         {
                             texto = texto + Environment.NewLine + new string(' ', 4) + "*" + resumopai.Observacao;
                         }
                         linhas.AppendLine(texto);
                         foreach (var resumoitemfilho in resumopai.Complementos)
                         {
                             texto = string.Format("{0}{1}x {2}", new string(' ', espacos + 4), resumoitemfilho.Quantidade, resumoitemfilho.Nome);
                             linhas.AppendLine(texto);
                         }
                         texto = linhas.ToString();
                         return texto;
                     };
                    builder.Append("*Itens*");
                    builder.Append(Environment.NewLine);
                    // Only two levels are rendered: top items at indent 0 and their Filhos at
                    // indent 4, whose complements land at 8; Filhos must be non-null, and children
                    // of Filhos are not printed.
                    foreach (var resumopai in resumo.Itens)
                    {
                        value = formatarItem(resumopai, 0);
                        builder.Append(value);
                        foreach (var resumopai2 in resumopai.Filhos)
                        {
                            value = formatarItem(resumopai2, 4);
                            builder.Append(value);
                        }
                    }
                    builder.Append(Environment.NewLine);
                }
                builder.Append("*Subtotal:* ");
                builder.Append(resumo.Pedido.ValorItens.ToStringLocal());
                // The five optional adjustments below share this one variable, and each line is
                // printed only when the value is present and above zero; e.g. ValorDesconto 5
                // prints "(-) Desconto", while null or 0 prints nothing.
                decimal? valorDescontoIcmsDeson = resumo.Pedido.ValorDescontoIcmsDeson;
                decimal num = default(decimal);
                if ((valorDescontoIcmsDeson.GetValueOrDefault() > num) & (valorDescontoIcmsDeson != null))
                {
                    builder.Append(Environment.NewLine);
                    builder.Append("*(-) ICMS Desonerado:* ");
                    builder.Append(resumo.Pedido.ValorDescontoIcmsDeson.ToStringLocal());
                }
                valorDescontoIcmsDeson = resumo.Pedido.ValorDesconto;
                num = default(decimal);
                if ((valorDescontoIcmsDeson.GetValueOrDefault() > num) & (valorDescontoIcmsDeson != null))
                {
                    builder.Append(Environment.NewLine);
                    builder.Append("*(-) Desconto:* ");
                    builder.Append(resumo.Pedido.ValorDesconto.ToStringLocal());
                }
                valorDescontoIcmsDeson = resumo.Pedido.ValorServico;
                num = default(decimal);
                if ((valorDescontoIcmsDeson.GetValueOrDefault() > num) & (valorDescontoIcmsDeson != null))
                {
                    builder.Append(Environment.NewLine);
                    builder.Append("*(+) Serviço:* ");
                    builder.Append(resumo.Pedido.ValorServico.ToStringLocal());
                }
                valorDescontoIcmsDeson = resumo.Pedido.ValorEntrega;
                num = default(decimal);
                if ((valorDescontoIcmsDeson.GetValueOrDefault() > num) & (valorDescontoIcmsDeson != null))
                {
                    builder.Append(Environment.NewLine);
                    builder.Append("*(+) Entrega:* ");
                    builder.Append(resumo.Pedido.ValorEntrega.ToStringLocal());
                }
                valorDescontoIcmsDeson = resumo.Pedido.ValorIva;
                num = default(decimal);
                if ((valorDescontoIcmsDeson.GetValueOrDefault() > num) & (valorDescontoIcmsDeson != null))
                {
                    builder.Append(Environment.NewLine);
                    builder.Append("*(+) IVA:* ");
                    builder.Append(resumo.Pedido.ValorIva.ToStringLocal());
                }
                // Subtotal and Total are always printed, even when zero.
                builder.Append(Environment.NewLine);
                builder.Append("*Total:* ");
                builder.Append(resumo.Pedido.ValorTotal.ToStringLocal());
                // Delivery type, payment method and notes each get a blank-line-separated block
                // only when they hold text.
                if (!string.IsNullOrEmpty(resumo.Pedido.TipoEntrega))
                {
                    builder.Append(Environment.NewLine);
                    builder.Append(Environment.NewLine);
                    builder.Append("*Tipo Entrega:* ");
                    builder.Append(resumo.Pedido.TipoEntrega);
                }
                if (!string.IsNullOrEmpty(resumo.Pedido.FormaPagamento))
                {
                    builder.Append(Environment.NewLine);
                    builder.Append(Environment.NewLine);
                    builder.Append("*Forma de Pagamento:* ");
                    builder.Append(resumo.Pedido.FormaPagamento);
                }
                if (!string.IsNullOrEmpty(resumo.Pedido.Observacao))
                {
                    builder.Append(Environment.NewLine);
                    builder.Append(Environment.NewLine);
                    builder.Append("*Observações:* ");
                    builder.Append(resumo.Pedido.Observacao);
                }
                builder.Append(Environment.NewLine);
                builder.Append(Environment.NewLine);
                // Static call, so the footer needs no Merchant or workday data.
                var text = SystemTextMessageService.CreateFooterMessage();
                builder.Append(text);
                value = builder.ToString();
                result = new SingleResponse<string>(value);
            }
            catch (ResponseException ex)
            {
                this.Logger?.WriteResponse(ex.Response, null, nameof(Formatar));
                result = ex.Response.ToSingleResponse<string>();
                return result;
            }
            catch (Exception ex2)
            {
                this.Logger?.WriteException(ex2, null, nameof(Formatar));
                result = new SingleResponse<string>(ex2);
                return result;
            }
            return result;
        }

        #endregion
    }    
}
