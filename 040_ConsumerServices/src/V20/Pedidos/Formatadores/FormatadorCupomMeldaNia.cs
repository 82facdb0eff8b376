/*
 * Builds a fixed-width plain-text receipt for an MdPedidoDto, given either directly or as JSON.
 * FormatarPedido appends the sections to one StringBuilder in a fixed order: header with delivery
 * and customer data, item table, totals, payments, then observations and tax document. Line and
 * column widths such as TamanhoLinha and the Item/Total sizes come from the FormatadorCupom base,
 * and item rows recurse through child items. Errors are swallowed, so a caller may receive a
 * partial or empty text instead of an exception.
 */
using Consumer.Resources;
using Consumer.Resources.App.Forms;
using MeldaNia.Dto;
using Newtonsoft.Json;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Consumer.Services.V20.Pedidos.Formatadores
{
    public class FormatadorCupomMeldaNia:FormatadorCupom
    {
        public FormatadorCupomMeldaNia()
            : base(44)
        {

        }

        public StringBuilder FormatarPedido(MdPedidoDto pedido)
        {
            StringBuilder sb = new StringBuilder();
            // Any exception stops the remaining sections but keeps what was already appended, so a
            // bad field produces a truncated receipt rather than an error.
            try
            {
                FormatarCabecalhoPedido(sb, pedido);
                FormatarItensPedido(sb, pedido);
                FormatarTotaisPedido(sb, pedido);
                FormatarFormasPagamento(sb, pedido);
                FormatarObservacoesIFood(sb, pedido);

            }
            catch (Exception)
            {
            }
            return sb;
        }

        public StringBuilder FormatarPedido(string pedidoJson)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // A JSON parse failure leaves sb as the new empty builder. Errors raised during
                // formatting are already caught inside the other overload.
                MdPedidoDto pedido = JsonConvert.DeserializeObject<MdPedidoDto>(pedidoJson);
                sb = FormatarPedido(pedido);
            }
            catch (Exception)
            {
            }
            return sb;
        }

        private void FormatarCabecalhoPedido(StringBuilder sb, MdPedidoDto p)
        {
            string titulo = FormatadorCupomMeldaNiaRes.Titulo;
            var listaTelefones = new List<string>() { p.MdClienteDto.Telefone01, p.MdClienteDto.Telefone02 };
            var telefones = listaTelefones.Concatenar(" - ", true);

            sb.AppendLine(new string('_', this.TamanhoLinha));
            // Centres the title by padding with half the line width minus half the title length.
            // For a line width of 44 and a 10-character title that is 22 - 5 = 17 spaces.
            sb.AppendLine(new string(' ', (this.TamanhoLinha / 2 - (titulo.Length / 2))) + titulo);
            sb.AppendLine();
            // The date falls back to DataInsert when DataEfetuado is null. The order label uses
            // ShortId in upper case, or the GUID when ShortId is blank, followed by the numeric
            // code in brackets.
            DateTime DataPedido = p.DataEfetuado ?? p.DataInsert;
            string ShortId = string.IsNullOrEmpty(p.ShortId) ? p.CodigoGuid.ToString() : p.ShortId.ToUpper();
            sb.AppendLine(FormatadorCupomMeldaNiaRes.Pedido + " " + ShortId + " (" + p.Codigo + ")" + "  " + FormatadorCupomMeldaNiaRes.Data + " " +
                DataPedido.FromBrasiliaTimeToLocal()
            );
            sb.AppendLine();

            // Type code 1 prints the full address from MdEnderecoEntregaDto. Any other code prints
            // only the lower-cased delivery description.
            if (p.CodigoTipoEntrega == 1) //Delivery
            {
                sb.AppendLine(string.Format(FormatadorCupomMeldaNiaRes.DadosEntrega, p.DescricaoTipoEntrega));
                sb.AppendLine(FormatadorCupomMeldaNiaRes.CliEndereco + " " + p.MdEnderecoEntregaDto.EndLogradouro + ", " + p.MdEnderecoEntregaDto.EndNumero);
                sb.AppendLine(FormatadorCupomMeldaNiaRes.CliBairro + " " + p.MdEnderecoEntregaDto.EndBairro);
                sb.AppendLine(FormatadorCupomMeldaNiaRes.CliComplemento + " " + p.MdEnderecoEntregaDto.EndComplemento);
                sb.AppendLine(FormatadorCupomMeldaNiaRes.CliRef + " " + p.MdEnderecoEntregaDto.EndReferencia);
                sb.AppendLine(FormatadorCupomMeldaNiaRes.CliCidade + " " + p.MdEnderecoEntregaDto.EndCidade + "-" + p.MdEnderecoEntregaDto.EndEstado);
                sb.AppendLine(FormatadorCupomMeldaNiaRes.CliCep + " " + p.MdEnderecoEntregaDto.EndCep);
            }
            else
            {
                sb.AppendLine(FormatadorCupomMeldaNiaRes.EntregaCliente + " " + p.DescricaoTipoEntrega.ToLower());
            }
            sb.AppendLine();

            // A scheduled time takes precedence. Otherwise the forecast date is shown, labelled as
            // delivery for type 1 or as pickup for other types, and a null forecast prints just
            // the label.
            if (p.DataHoraAgendado != null)
                sb.AppendLine(FormatadorCupomMeldaNiaRes.AgendadoPara + string.Format(" {0}", p.DataHoraAgendado?.FromBrasiliaTimeToLocal()));
            else
            {
                if (p.CodigoTipoEntrega == 1)
                    sb.AppendLine(FormatadorCupomMeldaNiaRes.PrevisaoEntrega + string.Format(" {0}", p.DataEntregaPrevista?.FromBrasiliaTimeToLocal()));
                else
                    sb.AppendLine(FormatadorCupomMeldaNiaRes.PrevisaoRetirada + string.Format(" {0}", p.DataEntregaPrevista?.FromBrasiliaTimeToLocal()));
            }
            sb.AppendLine();
            sb.AppendLine(FormatadorCupomMeldaNiaRes.DadosCliente);
            sb.AppendLine(FormatadorCupomMeldaNiaRes.CliNome + " " + p.MdClienteDto.Nome);
            sb.AppendLine(FormatadorCupomMeldaNiaRes.CliEmail + " " + p.MdClienteDto.Email);
            sb.AppendLine(FormatadorCupomMeldaNiaRes.CliTelefone + " " + telefones);
            sb.AppendLine();
        }

        private void FormatarItensPedido(StringBuilder sb, MdPedidoDto p)
        {
            // Builds the column header from the same three widths that AdicionarLinhaItemPedido
            // uses, so the labels line up with their columns.
            string qtd = FormatadorCupomMeldaNiaRes.ItQtd + new string(' ', this.ItemTamanhoQuantidade - 3);
            string descricao = FormatadorCupomMeldaNiaRes.ItDescricao + new string(' ', this.ItemTamanhoDescricao - 4);
            string preco = new string(' ', (this.ItemTamanhoPreco - 5)) + FormatadorCupomMeldaNiaRes.ItPreco;
            sb.AppendLine();
            sb.AppendLine(FormatadorCupomMeldaNiaRes.ItensPedido);
            sb.AppendLine(qtd + descricao + preco);
            sb.AppendLine();
            AdicionarItensPedido(sb, p.MdItensDto, false);
        }

        private void AdicionarItensPedido(StringBuilder sb, IList<MdPedidoItemDto> items, bool subItens)
        {
            string linha = "", _desc = "";
            decimal? qtd = null, preco = null;
            // A quantity of zero or less stays null, so the quantity column is left blank for that
            // row.
            foreach (MdPedidoItemDto item in items)
            {
                qtd = null;
                preco = item.ValorUnitario;
                if (item.Quantidade > 0)
                {
                    qtd = item.Quantidade;
                }

                if (!subItens)
                {
                    _desc = item.NomeProduto;
                }
                else //para adicionar um espaçamento para subItens
                {
                    // Child rows get a two-space indent. Deeper levels also get just two spaces,
                    // because the prefix is not added on top of the parent's indent during
                    // recursion.
                    _desc = "  " + item.NomeProduto;
                }

                this.AdicionarLinhaItemPedido(sb, qtd, _desc, preco);
                if (!string.IsNullOrEmpty(item.Observacoes))
                {
                    // Observation lines have NUL characters stripped and are written without
                    // quantity or price.
                    _desc = FormatadorCupomMeldaNiaRes.Obs + item.Observacoes?.Replace("\0", "");
                    this.AdicionarLinhaItemPedido(sb, null, _desc, null);
                }

                if (item.MdItensFilhosDto != null && item.MdItensFilhosDto.Count > 0)
                {
                    this.AdicionarItensPedido(sb, item.MdItensFilhosDto, true);
                }
            }
        }

        private void AdicionarLinhaItemPedido(StringBuilder sb, decimal? qtd, string descricao, decimal? preco)
        {
            // Quantity is shown with up to four decimals and no trailing zeros, so 1.5000 becomes
            // 1.5 and 2 stays 2. Price is the currency symbol plus two decimals. Null or
            // non-positive values print as blank.
            string linha = "", _qtd  = (qtd > 0 ? qtd.Value.ToString("0.####") : ""), _desc = "",
                _preco = (preco > 0 ? (FormatoRes.MoedaSimbolo + preco.Value.ToString("N2")) : "");

            // Long descriptions are split to the description width. Only the first resulting line
            // keeps the quantity and price.
            var _desclinhas = QuebrarLinha(descricao, ItemTamanhoDescricao);
            for (int i = 0; i < _desclinhas.Count(); i++)
            {
                _desc = _desclinhas[i];
                if (i > 0)
                {
                    _qtd = "";
                    _preco = "";
                }

                // Quantity and description are left-aligned and price is right-aligned. Math.Max
                // keeps padding at zero when a value is wider than its column, so that line simply
                // runs longer.
                _qtd += new string(' ', Math.Max(ItemTamanhoQuantidade - _qtd.Length, 0));
                _desc += new string(' ', Math.Max(ItemTamanhoDescricao - _desc.Length, 0));
                _preco = new string(' ', Math.Max(ItemTamanhoPreco - _preco.Length, 0)) + _preco;
                linha = _qtd + _desc + _preco;
                sb.AppendLine(linha);
            }
        }

        private void FormatarTotaisPedido(StringBuilder sb, MdPedidoDto p)
        {
            string linha = "", vazio = new string(' ', TotalTamanhoVazia), descricao = "", valor = "";

            // Coupon and cashback are negated so they print as negative amounts. The total is
            // items plus delivery minus coupon minus cashback, for example 50 + 5 - 10 - 0 = 45.
            var listaTotais = new List<U<string, decimal>>()
            {
                new U<string, decimal>(FormatadorCupomMeldaNiaRes.ToSubTotal, p.ValorItens),
                new U<string, decimal>(FormatadorCupomMeldaNiaRes.ToTaxaEntrega, p.ValorEntrega),
                new U<string, decimal>(FormatadorCupomMeldaNiaRes.ToCupomDesconto, -p.ValorCupom.GetValueOrDefault()),
                new U<string, decimal>("CashBack: ", -p.ValorCashback.GetValueOrDefault()),
                new U<string, decimal>(FormatadorCupomMeldaNiaRes.ToTotal, p.ValorItens + p.ValorEntrega - p.ValorCupom.GetValueOrDefault() - p.ValorCashback.GetValueOrDefault())
            };
            sb.AppendLine();
            sb.AppendLine();
            foreach (U<string, decimal> linhaTotal in listaTotais)
            {
                // Zero-valued rows are skipped. With no cashback that row disappears, and a total
                // of zero is omitted as well.
                if (linhaTotal.Valor != 0)
                {
                    // The total row is recognised by its resource text and gets a dashed rule
                    // above it, starting after the blank left margin.
                    if (linhaTotal.Descricao == FormatadorCupomMeldaNiaRes.ToTotal)
                    {
                        string linhaTracos = new string(' ', TotalTamanhoVazia) + new string('-', this.TamanhoLinha - TotalTamanhoVazia);
                        sb.AppendLine(linhaTracos);
                    }
                    descricao = linhaTotal.Descricao;
                    // The "c" format follows the current culture's currency settings.
                    valor = linhaTotal.Valor.ToString("c");
                    descricao += new string(' ', Math.Max(TotalTamanhoDescricao - descricao.Length, 0));
                    valor = new string(' ', Math.Max(TotalTamanhoValor - valor.Length, 0)) + valor;
                    linha = vazio + descricao + valor;
                    sb.AppendLine(linha);
                }
            }
        }

        private void FormatarFormasPagamento(StringBuilder sb, MdPedidoDto p)
        {
            string linha = "", metodo, valor = "";
            sb.AppendLine();
            sb.AppendLine(FormatadorCupomMeldaNiaRes.FormaPagamento);

            // The section heading is printed even when there are no payments.
            if (p.MdPagamentosDto == null) return;
            foreach (MdPagamentoDto pag in p.MdPagamentosDto)
            {
                valor = "";
                // A change amount is shown when TrocoPara is positive and differs from the
                // payment. Otherwise the amount is shown only if it differs from items plus
                // delivery minus coupon, with cashback not subtracted. A single payment of 45 on a
                // 45 order prints no amount, while a part-payment of 20 prints 20.
                if (pag.TrocoPara.HasValue && pag.TrocoPara > 0 && pag.TrocoPara != pag.Valor)
                    valor = " | " + FormatadorCupomMeldaNiaRes.Troco + string.Format(" {0:c}", pag.TrocoPara.Value);
                else if (pag.Valor != (p.ValorItens + p.ValorEntrega - p.ValorCupom.GetValueOrDefault()))
                    valor = " " + pag.Valor.ToString("c");

                metodo = pag.DescricaoMetodoPagto;
                if (pag.CodigoBandeira != null)
                    metodo += " - " + pag.DescricaoBandeira;
                metodo += valor;

                linha = metodo;
                sb.AppendLine(linha);
                /* dados pagto online */

                if (pag.CodigoMetodoPagto == 15 && pag.MdPagamentoOnlineDto != null)
                {
                    // Card details are printed only for method code 15 when MdPagamentoOnlineDto
                    // is present. They are followed by the antifraud result (or a not-informed
                    // notice) and the TID, NSU and authorization values.
                    sb.AppendLine(pag.MdPagamentoOnlineDto.CartaoMascarado + " | " + pag.MdPagamentoOnlineDto.CartaoNome);
                    sb.AppendLine();
                    if (pag.MdPagamentoOnlineDto.AntiFraudeRisco != null)
                    {
                        sb.AppendLine(FormatadorCupomMeldaNiaRes.AnaliseAntifraude + string.Format(" {0}", pag.MdPagamentoOnlineDto.AntiFraudeRisco));
                        sb.AppendLine(FormatadorCupomMeldaNiaRes.EscalaRisco);
                    }
                    else
                    {
                        sb.AppendLine(FormatadorCupomMeldaNiaRes.AnaliseAntifraudeNaoInformada);
                    }
                    sb.AppendLine();
                    sb.AppendLine(FormatadorCupomMeldaNiaRes.TransacaoOnline);
                    sb.AppendLine(FormatadorCupomMeldaNiaRes.PagTid + " " + pag.MdPagamentoOnlineDto.TID);
                    sb.AppendLine(FormatadorCupomMeldaNiaRes.PagNsu + " " + pag.MdPagamentoOnlineDto.NSU + " / " + FormatadorCupomMeldaNiaRes.PagAut + " " + pag.MdPagamentoOnlineDto.Autorizacao);
                }
            }
        }
       
        private void FormatarObservacoesIFood(StringBuilder sb, MdPedidoDto p)
        {
            // The default resource text is printed when the order has no observation, so the
            // section always has a line of content.
            string observacoes = FormatadorCupomMeldaNiaRes.Observacao;
            if (!string.IsNullOrEmpty(p.Observacao))
            {
                observacoes = p.Observacao;
            }

            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine(FormatadorCupomMeldaNiaRes.Observacoes);
            sb.AppendLine(observacoes);

            if (!string.IsNullOrEmpty(p.CPFNotaFiscal))
            {
                // A document longer than 14 characters switches the label from CPF to CNPJ by
                // replacing that word in the resource text. For example, an 18-character value
                // gets the CNPJ label.
                string Texto = p.CPFNotaFiscal.Length > 14 ? FormatadorCupomMeldaNiaRes.IncluirDocumento.Replace("CPF", "CNPJ") : FormatadorCupomMeldaNiaRes.IncluirDocumento;
                sb.AppendLine(Texto + " " + p.CPFNotaFiscal);
            }
        }
    }

    /// <summary>
    /// Simple description/value pair used for the rows of the totals section. Both properties are
    /// settable.
    /// </summary>
    class U<TDescricao, TValor>
    {
        public U(TDescricao descricao, TValor valor)
        {
            Descricao = descricao;
            Valor = valor;
        }

        public TDescricao Descricao { get; set; }
        public TValor Valor { get; set; }
    }
}
