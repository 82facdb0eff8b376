/*
 * Builds a printed account receipt for one order. MontarCupom first asks a VendaHub service
 * whether the order still has a pending calculation and stops if it does. It then loads the
 * account summary into the resumo field and adds lines through the base-class AddItem/AddItems
 * helpers in a fixed sequence: establishment header, customer or delivery data, items, totals,
 * payments, running balance, attendant, campaign, footer, password and delivery QR code.
 * AdicionarItens walks the items and their children and hands each one to AdicionarItem, which
 * formats it through FormatacaoImpressao; AdicionarPagamento prints one titled payment block. The
 * helpers read resumo, so they only work after MontarCupom has assigned it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Consumer.Common.Idiomas.Extensions;
using Consumer.CommonObjects;
using Consumer.Impressao.Itens;
using Consumer.Impressao.Services.Utils;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Resumos;
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels;
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels.Commom;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;

namespace Consumer.Impressao.Services
{
    public class CupomContaV2 : CupomBaseV2
    {
        /// <summary>
        /// Account summary returned by the summary service. MontarCupom assigns it, and
        /// CriarParametroFormatacao and AdicionarItem read it, so calling those helpers before
        /// MontarCupom would find it null.
        /// </summary>
        private ResumoContaInfo resumo;
        public CupomContaV2(IServiceFactory factory, CupomSettings settings):base(factory,settings) { }

        /// <summary>
        /// Ignores param and combines the ResumirTotal setting with the summary's display flags. A
        /// new object is returned on every call, so AdicionarItem can set Margem per item without
        /// affecting other items.
        /// </summary>
        private FormatacaoItemParam CriarParametroFormatacao(ResumoContaParam param)
        {
            return new FormatacaoItemParam()
                {
                    ResumirTotal = Settings.ResumirTotal,
                    ExibeObservacoes = resumo.ExibeObservacoes,
                    ExibeComplementos = resumo.ExibeComplementos
                };
        }

        /// <summary>
        /// Each service response is passed to ThrowWhenFalse before its Model is read. A true
        /// pending-calculation flag raises RuleValidationException before any line is added.
        /// </summary>
        public void MontarCupom(int codPedido, ResumoContaParam param)
        {
            var vendaHubService = factory.CriarVendaHubService();
            var resumoCupomService = factory.CriarResumoCupomService();

            var responseVerificarCalculoPendente = vendaHubService.VerificarCalculoPendente(codPedido);
            responseVerificarCalculoPendente.ThrowWhenFalse();

            // Only a Model equal to true blocks printing; otherwise the summary is requested next.
            if (responseVerificarCalculoPendente.Model == true)
            {
                throw new RuleValidationException("O pedido possui pendências de cálculo pelo Mobile.");
            }

            var response = resumoCupomService.CriarResumoConta(codPedido, param);
            response.ThrowWhenFalse();

            resumo = response.Model;

            AddLogo();

            AddItem(resumo.Estabelecimento.Nome, StringAlignment.Center, EstilosFonte.Bold);

            if (resumo.Estabelecimento.ExibeEndereco)
            {
                // The street number is appended only when it is non-empty, e.g. "Rua A" and "12"
                // give "Rua A, 12", while "Rua A" and "" give "Rua A".
                var rua = resumo.Estabelecimento.Endereco.Logradouro;
                if (!string.IsNullOrEmpty(resumo.Estabelecimento.Endereco.Numero))
                    rua += ", " + resumo.Estabelecimento.Endereco.Numero;
                AddItem(rua, StringAlignment.Center);
            }
            AddItem(resumo.Estabelecimento.Telefone, StringAlignment.Center);

            if (resumo.Estabelecimento.ExibeCnpj)
            {
                // With only an IE the text starts with a space before the IE label. With neither
                // value an empty string is still added as a line.
                var strCnpj = "";
                if (!string.IsNullOrEmpty(resumo.Estabelecimento.Cnpj))
                    strCnpj = Consumer.Resources.FormatoRes.CnpjSigla + ": " + resumo.Estabelecimento.Cnpj;
                if (!string.IsNullOrEmpty(resumo.Estabelecimento.Ie))
                    strCnpj = strCnpj + " " + Consumer.Resources.App.Forms.CupomContaRes.IE + ": " + resumo.Estabelecimento.Ie;
                AddItem(strCnpj, StringAlignment.Center);
            }
            AddLinhaPontilhada();

            AddItem(Consumer.Resources.App.Forms.CupomContaRes.ImpressoEm + " " + resumo.CriadaEm, StringAlignment.Center);

            // The first custom message is split by QuebrarLinhas, and each resulting piece becomes
            // its own centered line.
            foreach (var item in resumo.MensagemCupom1.QuebrarLinhas())
            {
                AddItem(item, StringAlignment.Center);
            }
            if (resumo.ExibeMensagemNaoDocFiscal)
            {
                AddItem("");
                AddItem(resumo.MensagemNaoDocFiscal, StringAlignment.Center);
            }
            AddItem("");

            if (resumo.ExibeNaoValidoComoRecibo)
            {
                AddItem(resumo.MensagemNaoValido1, StringAlignment.Center);
                AddItem(resumo.MensagemNaoValido2, StringAlignment.Center);
                AddItem("");
            }

            if (resumo.ExibeNaoComprovaPagamento)
            {
                AddItem(resumo.MensagemNaoComprovaPgto, StringAlignment.Center);
                AddItem("");
            }

            #region Imprime as informaçoes do pedido
            if (resumo.Delivery != null)
            {
                // The comparison ignores case, so "Ana" against "ANA" prints just "Ana", while
                // "Ana" against "Mesa 3" prints "Ana (Mesa 3)". When both names are null they
                // compare equal and the "" fallback is used.
                var nomeClienteDelivery = resumo.Delivery.NomeCliente ?? "";
                if (string.Compare(resumo.Delivery.NomeCliente, resumo.Pedido.NomeCliente, true) != 0)
                {
                    nomeClienteDelivery = resumo.Delivery.NomeCliente + " (" + resumo.Pedido.NomeCliente + ")";
                }

                AddItem(nomeClienteDelivery, EstilosFonte.Bold);

                if (resumo.Pedido.ExibeCpfCliente)
                {
                    AddItem(Consumer.Resources.App.Forms.CupomContaRes.CpfCnpj + ":" + resumo.Pedido.CpfCnpj);
                }

                // The main phone and the cell phone are joined with " / ", and the cell is used
                // only when it is longer than one character. If only the cell exists, the line
                // starts with " / ".
                var strFone = "";
                if (!string.IsNullOrEmpty(resumo.Delivery.FonePrincipal))
                    strFone = resumo.Delivery.FonePrincipal;
                if (!string.IsNullOrEmpty(resumo.Delivery.FoneCelular) && resumo.Delivery.FoneCelular.Length > 1)
                    strFone = strFone + " / " + resumo.Delivery.FoneCelular;
                AddItem(strFone);

                if (resumo.Delivery.TipoEntregaDescricao != null)
                    AddItem("\r\n(" + resumo.Delivery.TipoEntregaDescricao + ")", EstilosFonte.Bold);

                // The address lines are printed only for the Entrega delivery type. strFone is
                // reused here as a plain text buffer for the address.
                if (resumo.Delivery.TipoEntregaEnum == EntregaTipos.Entrega)
                {
                    strFone = "";
                    if (!string.IsNullOrEmpty(resumo.Delivery.Endereco.Logradouro))
                        strFone = resumo.Delivery.Endereco.Logradouro;
                    if (!string.IsNullOrEmpty(resumo.Delivery.Endereco.Numero))
                        strFone = strFone + ", " + resumo.Delivery.Endereco.Numero;
                    if (!string.IsNullOrEmpty(resumo.Delivery.Endereco.Complemento))
                        strFone = strFone + " " + resumo.Delivery.Endereco.Complemento;
                    if (strFone != "")
                        AddItem(strFone);

                    strFone = "";
                    // The neighbourhood is used only when it is longer than two characters. The
                    // city is always appended, so this line is added even when only the city is
                    // known.
                    if (!string.IsNullOrEmpty(resumo.Delivery.Endereco.Bairro) && resumo.Delivery.Endereco.Bairro.Length > 2)
                        strFone = resumo.Delivery.Endereco.Bairro + ", ";
                    strFone = strFone + resumo.Delivery.Endereco.Cidade;
                    AddItem(strFone);
                }

                if (!string.IsNullOrEmpty(resumo.Delivery.Endereco.Referencia) && resumo.Delivery.Endereco.Referencia.Length > 0)
                    AddItem(resumo.Delivery.Endereco.Referencia);

                if (!string.IsNullOrEmpty(resumo.Delivery.Observacao) && resumo.Delivery.Observacao.Length > 1)
                    AddItem("\r\n" + resumo.Delivery.Observacao);

                // The "g" format prints short date and short time in the current culture, wrapped
                // as "## label: value ##".
                if (resumo.Delivery.EntregaPrevistaEm != null)
                {
                    AddItem(string.Format("\r\n## {0}: {1:g} ##", Consumer.Resources.App.Forms.CupomContaRes.AgendadoPara, resumo.Delivery.EntregaPrevistaEm.Value));
                }

                // The courier text and the group text are combined four ways: both go into the
                // Grupo format string, the courier alone prints as is, and the group alone goes
                // into GrupoEntrega. Neither means no line. For example, code 7, sequence 2 and
                // quantity 3 give "#7 (2/3)".
                string strEntregador = null;
                if (!string.IsNullOrEmpty(resumo.Delivery.NomeEntregador))
                    strEntregador = string.Format("{0}: {1}", Consumer.Resources.App.Forms.CupomContaRes.Entregador, resumo.Delivery.NomeEntregador);

                string strGrupo = null;
                if (resumo.Delivery.InfoGrupoCodigo != null)
                {
                    strGrupo = string.Format("#{0}", resumo.Delivery.InfoGrupoCodigo);
                    if (resumo.Delivery.InfoGrupoSequencia != null)
                        strGrupo += string.Format(" ({0}/{1})", resumo.Delivery.InfoGrupoSequencia, resumo.Delivery.InfoGrupoQuantidade);
                }

                var strAdicionalGrupo = (string) null;
                if (strEntregador != null && strGrupo != null)
                    strAdicionalGrupo = string.Format(Consumer.Resources.App.Forms.CupomContaRes.Grupo, strEntregador, strGrupo);
                else if (strEntregador != null)
                    strAdicionalGrupo = strEntregador;
                else if (strGrupo != null)
                    strAdicionalGrupo = string.Format(Consumer.Resources.App.Forms.CupomContaRes.GrupoEntrega, strGrupo);
                if (strAdicionalGrupo != null)
                    AddItem("\r\n" + strAdicionalGrupo);
            }
            else
            {
                // Non-delivery orders print the order name, then the client name only when it
                // differs after trimming and lower-casing. NomePedido goes through
                // ToStringOrEmptyString before Trim.
                if (!string.IsNullOrEmpty(resumo.Pedido.NomePedido))
                    AddItem(resumo.Pedido.NomePedido);
                if(!string.IsNullOrEmpty(resumo.Pedido.NomeCliente))
                    if (resumo.Pedido.NomeCliente.Trim().ToLower() != resumo.Pedido.NomePedido.ToStringOrEmptyString().Trim().ToLower())
                        AddItem(resumo.Pedido.NomeCliente);

                if (resumo.Pedido.ExibeCpfCliente)
                {
                    AddItem(Consumer.Resources.App.Forms.CupomContaRes.CpfCnpj + ":" + resumo.Pedido.CpfCnpj);
                }

               
            }
            // Opening and closing times use a fixed dd/MM/yyyy HH:mm pattern rather than the
            // culture format. The closing time appears only when FinalizadoEm has a value.
            AddItem(string.Format("\r\n {0} {1}", Consumer.Resources.App.Forms.CupomContaRes.AbertoEm, resumo.Pedido.AbertoEm.ToString("dd/MM/yyyy HH:mm")));
            if (resumo.Pedido.FinalizadoEm != null)
                AddItem(string.Format("\r\n {0} {1}", Consumer.Resources.App.Forms.CupomContaRes.FechadoEm, resumo.Pedido.FinalizadoEm.Value.ToString("dd/MM/yyyy HH:mm")));

            // Produces text such as "(Pedido: 42 - origem)". The origin part is omitted when
            // InfoOrigem is empty.
            var strPedido = "\r\n(" + Consumer.Resources.App.Forms.CupomContaRes.PedidoNro + ": " + resumo.Pedido.SenhaOuNumero;
            if (!string.IsNullOrEmpty(resumo.Pedido.InfoOrigem))
                strPedido = strPedido + " - " + resumo.Pedido.InfoOrigem;
            strPedido = strPedido + ")";
            AddItem(strPedido, StringAlignment.Center);


            if (!string.IsNullOrEmpty(resumo.Pedido.InfoMesaComanda))
                AddItem(resumo.Pedido.InfoMesaComanda, StringAlignment.Center, EstilosFonte.Bold);
            #endregion

            // Item lines come right after the order header and before the dotted separator and the
            // totals.
            AdicionarItens(param, resumo.Itens);



            AddLinhaPontilhada();


            // Each totals row is a pair of right-aligned texts, label then value. Adjustments are
            // shown only when greater than zero: deductions are prefixed "-", additions "+", and
            // the final row "=".
            var itens = new[]
            {
                ImpressaoCreator.CriarTexto(Consumer.Resources.App.Forms.CupomContaRes.VrTotal + ":", StringAlignment.Far),
                ImpressaoCreator.CriarTexto(resumo.Pedido.ValorItens.ToStringLocal(), StringAlignment.Far)
            };
            AddItems(itens);

            if (resumo.Pedido.TotalDescontoIcmsDeson > 0)
            {
                itens = new[]
                {
                    ImpressaoCreator.CriarTexto("- Icms Desonerado:", StringAlignment.Far),
                    ImpressaoCreator.CriarTexto(resumo.Pedido.TotalDescontoIcmsDeson.ToStringLocal(), StringAlignment.Far)
                };
                AddItems(itens);
            }
            
            if (resumo.Pedido.TotalDesconto > 0)
            {
                itens = new[]
                {
                    ImpressaoCreator.CriarTexto("- " + Consumer.Resources.App.Forms.CupomContaRes.VrDesconto + ":", StringAlignment.Far),
                    ImpressaoCreator.CriarTexto(resumo.Pedido.TotalDesconto.ToStringLocal(), StringAlignment.Far)
                };
                AddItems(itens);
            }

            if (resumo.Pedido.TotalServico > 0)
            {
                itens = new[]
                {
                    ImpressaoCreator.CriarTexto("+ " + Consumer.Resources.App.Forms.CupomContaRes.VrServico + ":", StringAlignment.Far),
                    ImpressaoCreator.CriarTexto(resumo.Pedido.TotalServico.ToStringLocal(), StringAlignment.Far)
                };
                AddItems(itens);
            }

            if (resumo.Pedido.ValorEntrega > 0)
            {
                itens = new[]
                {
                    ImpressaoCreator.CriarTexto("+ " + Consumer.Resources.App.Forms.CupomContaRes.VrEntrega + ":", StringAlignment.Far),
                    ImpressaoCreator.CriarTexto(resumo.Pedido.ValorEntrega.ToStringLocal(), StringAlignment.Far)
                };
                AddItems(itens);
            }            

            if (resumo.Pedido.ValorIva > 0)
            {
                itens = new[]
                {
                    ImpressaoCreator.CriarTexto("+ " + Consumer.Resources.App.Forms.CupomContaRes.VrIva + ":", StringAlignment.Far),
                    ImpressaoCreator.CriarTexto(resumo.Pedido.ValorIva.ToStringLocal(), StringAlignment.Far)
                };
                AddItems(itens);
            }

            // Total is read from the summary; the rows above are not summed here, so the printed
            // figure is whatever the service computed.
            itens = new[]
            {
                ImpressaoCreator.CriarTexto("= " + Consumer.Resources.App.Forms.CupomContaRes.VrTotalPagar + ":", StringAlignment.Far, EstilosFonte.Bold),
                ImpressaoCreator.CriarTexto(resumo.Pedido.Total.ToStringLocal(), StringAlignment.Far,EstilosFonte.Bold)
            };
            AddItems(itens);

            // Pre-paid amounts print first. Previstos print only when there are no actual
            // Pagamentos, so the two blocks never appear together.
            if (resumo.Financeiro.PrePagos.Count() > 0)
            {
                AdicionarPagamento(Consumer.Resources.App.Forms.CupomContaRes.VrTotalPrePago, resumo.Financeiro.PrePagos);
            }

            if (resumo.Financeiro.Pagamentos.Count() > 0)
            {
                AdicionarPagamento(Consumer.Resources.App.Forms.CupomContaRes.VrTotalPago, resumo.Financeiro.Pagamentos);
            }
            else if (resumo.Financeiro.Previstos.Count() > 0)
            {
                AdicionarPagamento(Consumer.Resources.App.Forms.CupomContaRes.VrTotalPrevisto, resumo.Financeiro.Previstos);
            }
           

            // The running-account section appears only when part of the order was charged to a
            // client's account.
            if (resumo.Financeiro.TotalFiado > 0)
            {
                AddItem("\r\n");
                AddItem(Consumer.Resources.App.Forms.CupomContaRes.ContaCorrente, StringAlignment.Center);
                AddItem(Consumer.Resources.App.Forms.CupomContaRes.Cliente + ": " + resumo.Financeiro.NomeFiado, EstilosFonte.Bold);

                itens = new[]
                {
                    ImpressaoCreator.CriarTexto(Consumer.Resources.App.Forms.CupomContaRes.TotalRegistrado + ":", StringAlignment.Far),
                    ImpressaoCreator.CriarTexto(resumo.Financeiro.TotalFiado.ToStringLocal(), StringAlignment.Far)
                };
                AddItems(itens);

                if (resumo.Financeiro.SaldoAtualContaCorrente != null)
                {
                    // The balance label carries the summary's creation time, formatted with the
                    // FormatYYYYMMDDHHMM option.
                    var strTemp = resumo.CriadaEm.ToString(DateTimeFormatOptions.FormatYYYYMMDDHHMM);

                    itens = new[]
                    {
                        ImpressaoCreator.CriarTexto(Consumer.Resources.App.Forms.CupomContaRes.SaldoEm + " " + strTemp + ":",
                            StringAlignment.Far),
                        ImpressaoCreator.CriarTexto((-1*resumo.Financeiro.SaldoAtualContaCorrente.Value).ToStringLocal(),
                            StringAlignment.Far)
                    };
                    AddItems(itens);

                    strTemp = Consumer.Resources.App.Forms.CupomContaRes.SaldoDevedor;
                    if (resumo.Financeiro.SaldoAtualContaCorrente <= 0)
                        strTemp = Consumer.Resources.App.Forms.CupomContaRes.SaldoEmHaver;

                    AddItem(strTemp);
                }

                AddLinhaPontilhada();
            }
            // A positive TotalDiferenca is the amount still missing and is printed in bold.
            if (resumo.Financeiro.TotalDiferenca > 0)
            {
                AddItem("\r\n");
                itens = new[]
                {
                    ImpressaoCreator.CriarTexto(Consumer.Resources.App.Forms.CupomContaRes.Falta + ":", StringAlignment.Far, EstilosFonte.Bold),
                    ImpressaoCreator.CriarTexto(resumo.Financeiro.TotalDiferenca.ToStringLocal(), StringAlignment.Far, EstilosFonte.Bold)
                };
                AddItems(itens);
            }

            // This AddItems call receives two plain strings instead of TextoImpressao objects.
            if (resumo.Financeiro.ValorTroco > 0)
                AddItems(new[] { Consumer.Resources.App.Forms.CupomContaRes.VrTroco + ":", resumo.Financeiro.ValorTroco.ToStringLocal() });

            AddItem("\r\n");

            // The stay time and per-person value are shown for gate sales or when the numeric type
            // is -1. The per-person line is added only when ValorPorPessoa is set.
            if (resumo.Pedido.TipoEnum == PedidosTipo.VendaPortaria || (int)resumo.Pedido.TipoEnum == -1)
            {
                AddItem(Consumer.Resources.App.Forms.CupomContaRes.Tempo + ": " + resumo.Pedido.TempoPermanencia);
                if (resumo.Financeiro.ValorPorPessoa != null)
                {
                    var strPortaria = Consumer.Resources.App.Forms.CupomContaRes.QtdPessoas + ": " +
                                    resumo.Pedido.QuantidadePessoas + " " +
                                    Consumer.Resources.App.Forms.CupomContaRes.PorPessoa + ": " +
                                    resumo.Financeiro.ValorPorPessoa.ToStringLocal();
                    AddItem(strPortaria);
                }

                AddItem("\r\n");
            }

            // The comparison is case-sensitive. When the logged contact is the attendant, one
            // Atendente line is printed. Otherwise the user is printed (if any), and the attendant
            // too unless the order is a counter sale.
            if (resumo.Pedido.NomeAtendente != null)
            {
                if (string.Compare(resumo.Pedido.NomeContatoLogado, resumo.Pedido.NomeAtendente) == 0)
                {
                    AddItem(Consumer.Resources.App.Forms.CupomContaRes.Atendente + ": " + resumo.Pedido.NomeAtendente);
                }
                else
                {
                    if (!string.IsNullOrEmpty(resumo.Pedido.NomeContatoLogado))
                        AddItem(Consumer.Resources.App.Forms.CupomContaRes.Usuario + ": " + resumo.Pedido.NomeContatoLogado);

                    if (resumo.Pedido.TipoEnum != PedidosTipo.VendaBalcao)
                        AddItem(Consumer.Resources.App.Forms.CupomContaRes.Atendente + ": " + resumo.Pedido.NomeAtendente);
                }

            }
            else if (!string.IsNullOrEmpty(resumo.Pedido.NomeContatoLogado))
                AddItem(Consumer.Resources.App.Forms.CupomContaRes.Usuario + ": " + resumo.Pedido.NomeContatoLogado);

            AddItem("\r\n");

            // Campaign balances take precedence over the active-campaign message. The
            // null-conditional chain skips both when Campanha or Saldos is null.
            if (resumo.Campanha?.Saldos?.Any() ?? false)
            {
                foreach (var saldo in resumo.Campanha.Saldos)
                {
                    AddItem("***", StringAlignment.Center);
                    AddItem(saldo.DescricaoSaldo, StringAlignment.Center);
                }

                AddItem("\r\n");
            }
            else if (resumo.Campanha?.TemAtiva ?? false)
            {
                AddItem("***", StringAlignment.Center);
                AddItem(resumo.Campanha.Mensagem, StringAlignment.Center);
                AddItem("\r\n");
            }

            // The second custom message is split by QuebrarLinhas and centered, one piece per
            // line.
            foreach (var item in resumo.MensagemCupom2.QuebrarLinhas())
            {
                AddItem(item, StringAlignment.Center);
            }

            // The online-menu label and address are printed only when the address is not null.
            if (resumo.Estabelecimento.EnderecoMeldaNia != null)
            {
                AddItem(string.Concat(Consumer.Resources.App.Forms.CupomContaRes.CardapioOnline, "\r\n"), StringAlignment.Center);
                AddItem(string.Concat(resumo.Estabelecimento.EnderecoMeldaNia, "\r\n"), StringAlignment.Center);
            }

            AddLinhaPontilhada();

            // The footer text embeds the short system version. Orders originating from the
            // internal totem use the totem variant of the format string.
            var strVersao = resumo.VersaoSistema.ObterVersaoResumida();
            var mensagemRodape = string.Format(Consumer.Resources.App.Forms.CupomContaRes.ConsumerVersao, strVersao);

            if (resumo.Pedido.Origem == PedidoOrigens.InternoTotem)
                mensagemRodape = string.Format(Consumer.Resources.App.Forms.CupomContaRes.ConsumerTotemVersao, strVersao);

            AddItem(mensagemRodape + "\r\n", StringAlignment.Center);

            // The password block is printed after the footer, between separators and in bold.
            if (resumo.Pedido.Senha != null)
            {
                AddItem("\r\n");
                AddLinhaPontilhada();

                string strSenha = "*** " + Consumer.Resources.App.Forms.CupomContaRes.Senha + " ***";
                AddItem(strSenha, StringAlignment.Center, EstilosFonte.Bold);
                AddItem(resumo.Pedido.Senha, StringAlignment.Center, EstilosFonte.Bold);
                AddItem("\r\n");
            }

            // The delivery-app QR code is printed only when the text to encode exists. Printers
            // configured as text-only get a two-line notice instead.
            if (resumo.Delivery?.AppEntregadorTextQR != null)
            {
                AddItem("\r\n\r\n");
                AddItem(Consumer.Resources.App.Forms.CupomContaRes.UsoAppEntregador, StringAlignment.Center);
                if (Settings.ImpressaoLocal.SomenteTexto == false)
                {
                    AddQrCode(resumo.Delivery?.AppEntregadorTextQR);
                }
                else
                {
                    AddItem(
                        "[As configurações da impressora não",
                        StringAlignment.Center);
                    AddItem(
                        "suportam a impressão de QR Code]",
                        StringAlignment.Center);
                }

                AddItem("\r\n\r\n");
            }
        }
        
        /// <summary>
        /// Prints one item row and, when complements are enabled, its complement rows. margem2 is
        /// computed before margem may be cleared, so on non-80mm printers the item text loses its
        /// indent but complements keep two spaces.
        /// </summary>
        private void AdicionarItem(ResumoContaParam param, ImpressaoPedidoItem item, ImpressaoPedidoItem pai, string margem)
        {
            string margem2 = margem + "  ";

            var parametroFormatacao = CriarParametroFormatacao(param);
            // The formatter receives the original margin even when the printed text later drops
            // it.
            parametroFormatacao.Margem = margem;

            PedidoItemImpressao itemImpressao = FormatacaoImpressao.FormatarItem(parametroFormatacao, item, pai);

            EstilosFonte estilo = EstilosFonte.Regular;
            // Items linked to a payment code are printed in italic; all other items use the
            // regular style.
            if (item.CodigoPagamento != null)
            {
                estilo = EstilosFonte.Italic;
            }

            List<TextoImpressao> textos = new List<TextoImpressao>();
            if (Settings.ImpressaoLocal.IsImpressora80mm == false)
                margem = "";

            var textoItem = ImpressaoCreator.CriarTexto(margem + itemImpressao.Quantidade + itemImpressao.Nome, StringAlignment.Near, estilo);
            textos.Add(textoItem);

            // The unit-price column is added only when totals are not summarised and the printer
            // has more than 58 columns. A 48-column printer therefore gets two columns: name and
            // total.
            if (Settings.ResumirTotal == false && Settings.ImpressaoLocal.ColunasImpressao > 58)
            {
                textoItem = ImpressaoCreator.CriarTexto(itemImpressao.ValorUnitario, StringAlignment.Far);
                textos.Add(textoItem);
            }

            textoItem = ImpressaoCreator.CriarTexto(itemImpressao.ValorTotal, StringAlignment.Far);
            textos.Add(textoItem);

            AddItems(textos);


            // Complements are skipped entirely when the summary disables them, after the item row
            // has already been added.
            if (resumo.ExibeComplementos == false)
                return;

            PedidoItemImpressao complementoImpressao = null;
            foreach (var complemento in item.Complementos)
            {
                complementoImpressao = FormatacaoImpressao.FormatarComplemento(parametroFormatacao, complemento, item, pai);
                // FormatarComplemento can return null, and such complements produce no line.
                if (complementoImpressao != null)
                {
                    textos = new List<TextoImpressao>();

                    textoItem = ImpressaoCreator.CriarTexto(margem2 + complementoImpressao.Quantidade + complementoImpressao.Nome, StringAlignment.Near);
                    textos.Add(textoItem);

                    if (Settings.ResumirTotal == false && Settings.ImpressaoLocal.ColunasImpressao > 58)
                    {
                        textoItem = ImpressaoCreator.CriarTexto(complementoImpressao.ValorUnitario, StringAlignment.Far);
                        textos.Add(textoItem);
                    }

                    textoItem = ImpressaoCreator.CriarTexto(complementoImpressao.ValorTotal, StringAlignment.Far);
                    textos.Add(textoItem);

                    AddItems(textos);
                }
            }
        }

        /// <summary>
        /// Prints an optional header row, then each item followed by its direct children. The
        /// header's unit column depends on IsImpressora80mm and ResumirTotal, while row unit
        /// columns depend on ResumirTotal and the column count.
        /// </summary>
        private void AdicionarItens(ResumoContaParam param, IEnumerable<ImpressaoPedidoItem> itens)
        {
            List<TextoImpressao> textos = new List<TextoImpressao>();
            string margem = "";

            if (param.IncluirCabecalho)
            {
                textos.Add(ImpressaoCreator.CriarTexto(Consumer.Resources.App.Forms.CupomContaRes.ItemDescricao, StringAlignment.Near));

                if (Settings.ImpressaoLocal.IsImpressora80mm && Settings.ResumirTotal == false)
                    textos.Add(ImpressaoCreator.CriarTexto(Consumer.Resources.App.Forms.CupomContaRes.ItemValorUnitario, StringAlignment.Far));

                textos.Add(ImpressaoCreator.CriarTexto(Consumer.Resources.App.Forms.CupomContaRes.ItemValorTotalTotal, StringAlignment.Far));

                AddItems(textos);
            }

            foreach (ImpressaoPedidoItem item in itens)
            {
                AdicionarItem(param, item, null, margem);

                // Only one level of children is walked. Each child gets two extra spaces of margin
                // and its parent item as pai.
                foreach (var itemFilho in item.Filhos)
                {
                    AdicionarItem(param, itemFilho, item, margem + "  ");
                }
            }
        }

        /// <summary>
        /// Adds a blank line and a bold title, then one right-aligned description/value row per
        /// payment, plus a delivered/change row for cash with change.
        /// </summary>
        private void AdicionarPagamento(string titulo, List<ImpressaoPagamento> pgtos)
        {
            AddItem("\r\n");
            AddItem(titulo, EstilosFonte.Bold);

            foreach (var pgto in pgtos)
            {
                // The description gets the card operator and the note in parentheses, then a
                // colon. It is upper-cased and accent-stripped, so "Cartão" with note "mesa"
                // becomes "CARTAO (MESA):".
                string descricao = pgto.Descricao;
                if (pgto.OperadoraCartao != null)
                {
                    descricao = descricao + " " + pgto.OperadoraCartao;
                }
                if (string.IsNullOrEmpty(pgto.Observacao) == false)
                {
                    descricao = descricao + " (" + pgto.Observacao + ")";
                }
                descricao = descricao + ":";

                var itens = new[]
                    {
                        ImpressaoCreator.CriarTexto(Helper.RemoverAcentuacao(descricao.ToUpper()), StringAlignment.Far),
                        ImpressaoCreator.CriarTexto(pgto.Valor.ToStringLocal(), StringAlignment.Far)
                    };
                AddItems(itens);

                // For cash with positive change, the delivered amount is Valor plus ValorTroco: 45
                // paid with 5 change prints 50. PadLeft(6) left-pads that number to at least six
                // characters.
                if (pgto.FormasPagamento == FormasPagamento.Dinheiro)
                {
                    if ((pgto.ValorTroco ?? 0) > 0)
                    {
                        var temp = "  " + Consumer.Resources.App.Forms.CupomContaRes.Entregue + " " +
                            (pgto.Valor + (pgto.ValorTroco ?? 0)).ToStringLocal().PadLeft(6);
                        var temp2 = Consumer.Resources.App.Forms.CupomContaRes.VrTroco + ": " + (pgto.ValorTroco ?? 0).ToStringLocal();

                            
                        itens = new[]
                        {
                            ImpressaoCreator.CriarTexto(temp, StringAlignment.Far),
                            ImpressaoCreator.CriarTexto(temp2, StringAlignment.Far)
                        };
                        AddItems(itens);

                        AddItem("\r\n");
                    }
                }
            }
        }
    }
}
