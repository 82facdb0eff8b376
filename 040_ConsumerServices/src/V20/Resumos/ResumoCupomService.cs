using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Extensoes;
using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Resumos;
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels;
using Consumer.ServiceAbstractions.Services.Resumos.CupomModels.Commom;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.V20.Resumos
{

	public class ResumoCupomService : ServiceUnit, IResumoCupomService
	{
		#region [ CRIAR INFO ]

		/// <summary>
		/// Address and tax ids are copied only when enabled in the ticket config. The address
		/// fields are trimmed, so they must not be null when enabled.
		/// </summary>
		ImpressaoEstabelecimento CriarEstabelecimento(CupomConfig configcupom, EstabelecimentoConfig configestabelecimento)
		{
			var estabelecimento = new ImpressaoEstabelecimento()
			{
				Nome = configestabelecimento.NomeEstabelecimento,
				Telefone = configestabelecimento.Telefone,
				ExibeEndereco = false,
				ExibeCnpj = false
			};

			if (configcupom.ExibirEnderecoCupom)
			{
				estabelecimento.ExibeEndereco = true;
				estabelecimento.Endereco.Logradouro = configestabelecimento.Endereco.Trim();
				estabelecimento.Endereco.Numero = configestabelecimento.Numero.Trim();
			}

			if (configcupom.ExibirCnpj)
			{
				estabelecimento.ExibeCnpj = true;
				estabelecimento.Cnpj = configestabelecimento.Cnpj;
				estabelecimento.Ie = configestabelecimento.Ie;
			}

			if (configcupom.DivulgarMeldania)
			{
				estabelecimento.EnderecoMeldaNia = configcupom.EnderecoMeldania + ".meldania.com";
			}

			return estabelecimento;
		}

		/// <summary>
		/// Builds the customer bill. It is refused while the mobile app still has calculation
		/// pending for the order, so stale totals are never printed.
		/// </summary>
		public SingleResponse<ResumoContaInfo> CriarResumoConta(Int32 codPedido, ResumoContaParam param)
		{
			var retorno = new ResumoContaInfo(Options.Unit.Db.ObterDataHoraServidor())
			{
				VersaoSistema = param.VersaoSistema
			};

			var srvValidacaoPendente = SrvFactory.CriarVendaHubService();

			var verificacaoValidacao = srvValidacaoPendente.VerificarCalculoPendente(codPedido);
			verificacaoValidacao.ThrowWhenFalse();

			// A null result from the pending check is read as no pending calculation.
			if (verificacaoValidacao.Model.GetValueOrDefault())
			{
				throw new RuleValidationException("O pedido possui pendências de cálculo pelo Mobile.");
			}

			var configCupom = ConfiguracaoFlyweight.GetCupomConfig(false);
			var configEstabelecimento = ConfiguracaoFlyweight.GetEstabelecimentoConfig(false);

			retorno.MensagemCupom1 = configCupom.MensagemCupom1;
			retorno.MensagemCupom2 = configCupom.MensagemCupom2;
			retorno.ExibeMensagemNaoDocFiscal = false;
			retorno.ExibeNaoValidoComoRecibo = false;
			retorno.ExibeNaoComprovaPagamento = false;
			retorno.ExibeObservacoes = !configCupom.RemoverObservacoesCupom;
			retorno.ExibeComplementos = !configCupom.RemoverComplementosCupom;

			if (Consumer.Common.Idiomas.Localizacao.VerificarBrasilUI())
			{
				retorno.ExibeMensagemNaoDocFiscal = true;
				retorno.MensagemNaoDocFiscal = Consumer.Resources.App.Forms.CupomContaRes.NaoDocFiscal;
			}

			if (configCupom.ExibeNaoValidoComoRecibo)
			{
				retorno.ExibeNaoValidoComoRecibo = true;
				retorno.MensagemNaoValido1 = Consumer.Resources.App.Forms.CupomContaRes.NaoValido1;
				retorno.MensagemNaoValido2 = Consumer.Resources.App.Forms.CupomContaRes.NaoValido2;
			}

			if (configCupom.ExibeNaoComprovaPagamento)
			{
				retorno.ExibeNaoComprovaPagamento = true;
				retorno.MensagemNaoComprovaPgto = Consumer.Resources.App.Forms.CupomContaRes.NaoComprovaPgto;
			}

			retorno.Estabelecimento = CriarEstabelecimento(configCupom, configEstabelecimento);

			retorno.Pedido = CriarPedido(codPedido, param);

			if (retorno.Pedido.TipoEnum == PedidosTipo.Delivery)
			{
				retorno.Delivery = CriarDelivery(codPedido, param);
			}

			var itensRaw = CriarItens(codPedido);

			// Configuration or the caller can force grouping; otherwise the item structure is
			// printed as it comes.
			if (configCupom.AgruparItens || param.ForcarAgrupamento)
			{
				retorno.Itens = AgruparItens(itensRaw);
			}
			else
			{
				retorno.Itens = itensRaw;
			}

			// obtem habilitação de campanha

			if (retorno.Pedido.Origem != PedidoOrigens.FidelidadeCashback) 
			{ 
				if (retorno.Pedido.CodigoCliente != null)
				{
					retorno.Campanha = CriarSaldosCampanha(retorno.Pedido.CodigoCliente.Value);
				}
			}
			else if (retorno.Pedido.Origem == PedidoOrigens.FidelidadeCashback)
			{
				if (retorno.Pedido.CodigoCliente != null)
				{
					retorno.Campanha = CriarInfoCampanha();
				}
			}

			retorno.Financeiro = SelecionarFinanceiro(codPedido, param.CodigoContatoFiado);

			return new SingleResponse<ResumoContaInfo>(retorno);
		}

		#endregion

		public SingleResponse<ResumoEntregadorInfo> CriarResumoEntregador(Int32 codPedido)
		{
			var retorno = new ResumoEntregadorInfo(Options.Unit.Db.ObterDataHoraServidor())
			{
				Itens = CriarItens(codPedido)
			};

			return new SingleResponse<ResumoEntregadorInfo>(retorno);
		}

		/// <summary>
		/// Builds the receipt for a cash-register operation. An operation type code not listed
		/// leaves Tipo unset.
		/// </summary>
		public SingleResponse<ResumoOperacaoInfo> CriarResumoOperacao(Int32 codOperacao, ResumoOperacaoCaixaParam param)
		{
			var dataHoraServidor = Options.Unit.Db.ObterDataHoraServidor();
			var config = ConfiguracaoFlyweight.GetEstabelecimentoConfig(false);
			var configCupom = ConfiguracaoFlyweight.GetCupomConfig(false);

			var retorno = new ResumoOperacaoInfo(dataHoraServidor)
			{
				VersaoSistema = param.VersaoSistema
			};

			var srv = SrvFactory.CriarCaixaService();
			var operacao = srv.PesquisaOperacaoCaixa(codOperacao).Model;
			retorno.Estabelecimento = CriarEstabelecimento(configCupom, config);
			retorno.Codigo = operacao.Codigo;
			retorno.CodigoCaixa = operacao.CodigoCaixa;

			switch (operacao.Tipo)
			{
				case "D": retorno.Tipo = "PAGAMENTO"; break;
				case "S": retorno.Tipo = "SANGRIA"; break;
				case "A": retorno.Tipo = "RECEBIMENTO"; break;
			}

			// The outgoing value takes priority over the incoming one, and null for both becomes
			// zero through ToDecimal.
			retorno.Valor = (operacao.ValorSaida ?? operacao.ValorEntrada).ToDecimal();
			retorno.Observacao = operacao.Observacao;
			retorno.DataOperacao = operacao.DataOperacao;

			var formaPagto = this.Options.Unit.FormaPagamento.Find(operacao.CodigoFormaPagamento);
			// When the form of payment is not found, its code is printed in place of the
			// description.
			retorno.FormaPagamento = formaPagto?.DESCRICAO ?? operacao.CodigoFormaPagamento.ToString();

			var caixa = this.Options.Unit.Caixa.Find(operacao.CodigoCaixa);
			if (caixa != null)
			{
				var usuario = this.Options.Unit.Usuario.Selecionar(caixa.CODIGOUSUARIO);
				retorno.Usuario = usuario.CONTATOS?.NOME;
			}

			if (operacao != null)
			{
				if (operacao.CodigoContasPagar > 0)
				{
					var contaPagar = this.Options.Unit.ContaPagar.Find(operacao.CodigoContasPagar.ToInt32());
					if (contaPagar != null)
						retorno.ContaPaga = new ImpressaoContaPaga()
						{
							Categoria = contaPagar?.CATEGORIACONTAS?.DESCRICAO,
							Fornecedor = contaPagar?.FORNECEDORES?.NOME
						};
				}
			}

			return new SingleResponse<ResumoOperacaoInfo>(retorno);
		}

		#region [ AUXILIARES ]

		ImpressaoPagamento FormatarPagamento(CALVONO.Consumer.Data.Entities.PAGAMENTOS pgto)
		{
			var impPgto = new ImpressaoPagamento()
			{
				FormasPagamento = (FormasPagamento)(int)(Int16)pgto.CODIGOFORMAPAGAMENTO.Value,
				Descricao = pgto.FORMASPAGAMENTO.DESCRICAO,
				Valor = pgto.VALOR.GetValueOrDefault(),
				ValorTroco = pgto.VALORTROCO
			};

			if (pgto.OPERADORACARTAO.HasValue)
			{
				impPgto.OperadoraCartao = pgto.OPERADORACARTAO1.NOME;
			}

			if (!String.IsNullOrEmpty(pgto.OBSERVACAO))
			{
				impPgto.Observacao = pgto.OBSERVACAO;
			}

			return impPgto;
		}
		ImpressaoPagamento FormatarPagamentoPrevisto(CALVONO.Consumer.Data.Entities.PAGAMENTOSPREVISTOS pgto)
		{
			var impPgto = new ImpressaoPagamento()
			{
				FormasPagamento = (FormasPagamento)(int)(Int16)pgto.CODIGOFORMAPAGAMENTO.Value,
				Descricao = pgto.FORMASPAGAMENTO.DESCRICAO,
				Valor = pgto.VALOR.GetValueOrDefault(),
				ValorTroco = pgto.VALORTROCO
			};

			if (pgto.OPERADORACARTAO.HasValue)
			{
				impPgto.OperadoraCartao = pgto.OPERADORACARTAO1.NOME;
			}

			if (!String.IsNullOrEmpty(pgto.OBSERVACAO))
			{
				impPgto.Observacao = pgto.OBSERVACAO;
			}

			return impPgto;
		}
		/// <summary>
		/// Builds the payment summary. The order matters: TotalPago and TotalFiado must be known
		/// before the difference and the change are worked out.
		/// </summary>
		ImpressaoFinanceiro SelecionarFinanceiro(Int32 codPedido, Int32? codContatoFiado)
		{
			var finInfo = new ImpressaoFinanceiro();

			var pedido = Options.Unit.Pedido.Selecionar(codPedido);
			var valorFinal = pedido.ValorFinal;
			var pagtos = Options.Unit.Pagamento.ListarPedido(codPedido, true);
			var previstos = Options.Unit.PagamentoPrevisto.ListarPedido(codPedido, true);

			finInfo.ValorPorPessoa = null;
			finInfo.TotalFiado = null;
			// The per-person value is computed only for more than one person, which also prevents
			// a division by zero.
			if (pedido.QUANTIDADEPESSOAS > 1)
			{
				finInfo.ValorPorPessoa = pedido.ValorFinal / pedido.QUANTIDADEPESSOAS;
			}

			finInfo.TotalPago = pagtos.Sum(i => i.VALOR).GetValueOrDefault();

			// Form-of-payment code 1 is counted as cash here; the change check below depends on
			// this total.
			finInfo.TotalPagoDinheiro = pagtos.Where(i => i.CODIGOFORMAPAGAMENTO.GetValueOrDefault() == 1).Sum(i => i.VALOR).GetValueOrDefault();

			foreach (var pgto in pagtos.Where(r => r.PREPAGO == OpcoesSNNumero.Sim).ToList())
			{
				var impPgto = FormatarPagamento(pgto);
				finInfo.PrePagos.Add(impPgto);
			}

			// A null PREPAGO is treated as not prepaid, so every payment falls into one of the two
			// lists.
			foreach (var pgto in pagtos.Where(r => r.PREPAGO == OpcoesSNNumero.Nao || r.PREPAGO == null).ToList())
			{
				var impPgto = FormatarPagamento(pgto);
				finInfo.Pagamentos.Add(impPgto);
			}

			// Planned payments are shown only while no real payment exists.
			if (pagtos.Count() == 0)
			{
				foreach (var pgto in previstos)
				{
					var impPgto = FormatarPagamentoPrevisto(pgto);
					finInfo.Previstos.Add(impPgto);
				}
			}

			var contaCorrenteService = SrvFactory.CriarContaCorrenteService();
			var resultLancamento = contaCorrenteService.SomarLancamentoPedido(codPedido);
			resultLancamento.ThrowWhenFalse();

			if (resultLancamento.Model > 0m)
			{
				finInfo.TotalFiado = resultLancamento.Model;

				// An account contact passed in by the caller takes priority over the one stored on
				// the order.
				if (codContatoFiado != null)
				{
					var informeFiado = this.Options.Unit.Contato.Find(codContatoFiado.Value);
					if (informeFiado != null)
					{
						finInfo.NomeFiado = informeFiado.NOME;
						finInfo.SaldoAtualContaCorrente = informeFiado.SALDOATUALCONTACORRENTE;
					}
				}
				else if (pedido.CONTATOSFIADO != null)
				{
					finInfo.NomeFiado = pedido.CONTATOSFIADO.NOME;
					finInfo.SaldoAtualContaCorrente = pedido.CONTATOSFIADO.SALDOATUALCONTACORRENTE;
				}
			}

			// Example: with a final value of 100, 80 paid and 10 on account, the difference is 10
			// and is shown as still owed. With 120 paid and nothing on account, the difference is
			// -20, so the change is 20.
			var diferenca = valorFinal - finInfo.TotalPago - finInfo.TotalFiado.GetValueOrDefault();
			// A remaining balance is shown only after some payment exists, so an unpaid order
			// shows no difference.
			if (finInfo.TotalPago > 0 && diferenca > 0)
			{
				finInfo.TotalDiferenca = diferenca;
			}

			if (diferenca < 0)
			{
				finInfo.ValorTroco = diferenca * -1m;

				// Change cannot be more than the cash paid, because only cash gives change. If it
				// would be, the change is set to zero and not capped.
				if (finInfo.TotalPagoDinheiro < finInfo.ValorTroco)
				{
					finInfo.ValorTroco = 0m;
				}
			}

			return finInfo;
		}
		ImpressaoPedidoItem FormatarItem(PedidoItemVisaoGrupo grupo)
		{
			var itemPrincipal = new ImpressaoPedidoItem()
			{
				CodigoProdutoDetalhe = grupo.Item.CodigoProdutoDetalhe,
				Nome = grupo.Item.NomeProduto,
				Observacao = grupo.Item.Observacao,
				TipoItem = grupo.Item.TipoItem,
				ProdutoPorKgOuLt = grupo.Item.ProdutoPorKgOuLt,
				Quantidade = grupo.Item.Quantidade,
				ValorUnitario = grupo.Item.ValorUnitario,
				ValorItem = grupo.Item.ValorItem,
				ValorTotal = grupo.Item.ValorTotal,
				ValorComplemento = grupo.Item.ValorComplemento,
				ValorFilho = grupo.Item.ValorFilho,
				CodigoPagamento = grupo.Item.CodigoPagamento
			};

			foreach (var comp in grupo.Complementos)
			{
				var compFilho = new ImpressaoPedidoItem()
				{
					CodigoProdutoDetalhe = comp.Content.CodigoProdutoDetalhe,
					Nome = comp.Content.NomeProduto,
					Quantidade = comp.Content.Quantidade,
					ValorUnitario = comp.Content.ValorUnitario,
					ValorItem = comp.Content.ValorItem,
					ValorTotal = comp.Content.ValorTotal
				};

				itemPrincipal.Complementos.Add(compFilho);
			}

			return itemPrincipal;
		}
		/// <summary>
		/// Folds item's quantities and values into destination. A complement of item with no match
		/// in destination by CodigoProdutoDetalhe ends the whole loop at once, so the complements
		/// after it are not summed. Callers pass only pairs already checked by
		/// VerificarMesmosComplementos.
		/// </summary>
		void MesclarItens(ImpressaoPedidoItem item, ref ImpressaoPedidoItem destination)
		{
			destination.Quantidade += item.Quantidade;
			destination.ValorComplemento = destination.ValorComplemento.GetValueOrDefault() + item.ValorComplemento.GetValueOrDefault();
			destination.ValorItem = destination.ValorItem.GetValueOrDefault() + item.ValorItem.GetValueOrDefault();
			destination.ValorTotal = destination.ValorTotal.GetValueOrDefault() + item.ValorTotal.GetValueOrDefault();

			foreach (var compitem in item.Complementos)
			{
				var equivalente = destination.Complementos.Where(r => r.CodigoProdutoDetalhe == compitem.CodigoProdutoDetalhe).FirstOrDefault();
				if (equivalente == null)
				{
					return;
				}

				equivalente.Quantidade += compitem.Quantidade;
				equivalente.ValorItem = equivalente.ValorItem.GetValueOrDefault() + compitem.ValorItem.GetValueOrDefault();
				equivalente.ValorTotal = equivalente.ValorTotal.GetValueOrDefault() + compitem.ValorTotal.GetValueOrDefault();
			}
		}
		/// <summary>
		/// Flattens the item structure into printable items. Filhos stays null when the structure
		/// has no children.
		/// </summary>
		IEnumerable<ImpressaoPedidoItem> CriarItens(Int32 codPedido)
		{
			var retorno = new List<ImpressaoPedidoItem>();

			var srvItem = this.SrvFactory.CriarItemPedidoService();
			var param = new SelecaoEstruturaParam();
			var itensEstrutura = srvItem.ListarItemVisaoEstrutura(codPedido, param);
			itensEstrutura.ThrowWhenFalse();

			foreach (var itemEstrutura in itensEstrutura.Model)
			{
				var itemPrincipal = FormatarItem(itemEstrutura.Principal);

				if (itemEstrutura.Filhos != null)
				{
					itemPrincipal.Filhos = new List<ImpressaoPedidoItem>();

					foreach (var itemfilho in itemEstrutura.Filhos)
					{
						var itemFilho = FormatarItem(itemfilho.Content);
						itemPrincipal.Filhos.Add(itemFilho);
					}
				}

				retorno.Add(itemPrincipal);
			}

			return retorno;

		}
		/// <summary>
		/// An item can be grouped only when it has no CodigoPagamento, a non-zero quantity, a type
		/// of Agrupador or Compor, no children, and no complement with a quantity above 1. Filhos
		/// must not be null here; CriarItens sets it only when the structure has children.
		/// </summary>
		Boolean VerificarItemAgrupavel(ImpressaoPedidoItem item)
		{
			if (item.CodigoPagamento == null && item.Quantidade != 0m)
			{
				if (item.TipoItem == PedidoItemTipos.Agrupador || item.TipoItem == PedidoItemTipos.Compor)
				{
					if (!item.Filhos.Any())
					{
						if (item.Complementos.Any())
						{
							var naoTemComplementoRepetido = !item.Complementos.Any(r => r.Quantidade > 1);

							return naoTemComplementoRepetido;
						}
						else
						{
							return true;
						}
					}
				}
			}

			return false;
		}
		/// <summary>
		/// Both lists must be the same length, and every complement must find a match in the other
		/// list by CodigoProdutoDetalhe and ValorUnitario, checked in both directions. Two empty
		/// lists count as equal.
		/// </summary>
		Boolean VerificarMesmosComplementos(ImpressaoPedidoItem item1, ImpressaoPedidoItem item2)
		{
			var retorno = false;

			if (!item1.Complementos.Any() && !item2.Complementos.Any())
			{
				retorno = true;
				return retorno;
			}

			if (item1.Complementos.Count() != item2.Complementos.Count()) { return retorno; }

			foreach (var filho in item1.Complementos)
			{
				retorno = item2.Complementos.Any(r => r.CodigoProdutoDetalhe == filho.CodigoProdutoDetalhe && r.ValorUnitario == filho.ValorUnitario);
				if (!retorno)
				{
					return retorno;
				}
			}

			foreach (var filho in item2.Complementos)
			{
				retorno = item1.Complementos.Any(r => r.CodigoProdutoDetalhe == filho.CodigoProdutoDetalhe && r.ValorUnitario == filho.ValorUnitario);
				if (!retorno)
				{
					return retorno;
				}
			}

			return retorno;
		}
		/// <summary>
		/// Greedy single pass. Each groupable item merges into the first earlier entry with the
		/// same product detail, unit price, observation, payment and complements. Otherwise it is
		/// appended, so the first occurrence keeps its place in the order. Items that cannot be
		/// grouped are always appended as they are, and later items can still merge into them if
		/// they match.
		/// </summary>
		IEnumerable<ImpressaoPedidoItem> AgruparItens(IEnumerable<ImpressaoPedidoItem> itens)
		{
			var retorno = new List<ImpressaoPedidoItem>();

			ImpressaoPedidoItem destino;
			Boolean concatenado;

			foreach (var item in itens)
			{
				concatenado = false;

				if (!VerificarItemAgrupavel(item))
				{
					retorno.Add(item);
					continue;
				}

				for (int i = 0; i < retorno.Count; i++)
				{
					destino = retorno[i];

					if (destino.CodigoProdutoDetalhe == item.CodigoProdutoDetalhe
						&& destino.ValorUnitario == item.ValorUnitario
						&& destino.Observacao == item.Observacao
						&& destino.CodigoPagamento == item.CodigoPagamento
						&& VerificarMesmosComplementos(item, destino)
						)
					{
						// The merge changes the shared instance, so the item returned by
						// CriarItens is changed as well.
						MesclarItens(item, ref destino);
						retorno[i] = destino;
						concatenado = true;
						break;
					}
				}

				if (!concatenado) retorno.Add(item);
			}

			return retorno;
		}
		/// <summary>
		/// Throws DBKeyNotFoundException when the order is missing.
		/// </summary>
		ImpressaoPedido CriarPedido(Int32 codPedido, ResumoCupomBaseParam param)
		{
			var retorno = new ImpressaoPedido();

			var pedido = Options.Unit.Pedido.Selecionar(codPedido);
			if (pedido == null)
			{
				throw new Consumer.Common.Db.DBKeyNotFoundException(codPedido);
			}

			retorno.AbertoEm = pedido.DATAABERTURA;
			retorno.FinalizadoEm = pedido.DATAFECHAMENTO;
			retorno.TipoEnum = CALVONO.Consumer.Data.Business.PedidoFuncoes.RetornarTipo(pedido.NUMERO);
			retorno.Origem = CALVONO.Consumer.Data.Business.PedidoFuncoes.RetornarOrigem(pedido.CODIGOPEDIDOORIGEM);
			retorno.QuantidadePessoas = pedido.QUANTIDADEPESSOAS;
			retorno.ValorItens = pedido.VALORTOTALITENS;
			retorno.ValorEntrega = pedido.VALORENTREGA;
			retorno.ValorIva = pedido.VALORIVA.GetValueOrDefault();
			retorno.TotalDescontoIcmsDeson = pedido.TOTALDESCONTOICMSDESON.GetValueOrDefault();
			retorno.TotalDesconto = pedido.TOTALDESCONTO.GetValueOrDefault();
			retorno.TotalServico = pedido.TOTALSERVICO.GetValueOrDefault();
			retorno.Total = pedido.ValorFinal;

			if (pedido.QUANTIDADEPESSOAS > 1)
			{
				retorno.ValorPorPessoa = retorno.Total / pedido.QUANTIDADEPESSOAS;
			}

			var duracao = CALVONO.Consumer.Data.Business.PedidoFuncoes.CalcularDuracao(pedido);
			retorno.TempoPermanencia = CALVONO.Consumer.Data.Business.PedidoFuncoes.RetornarDuracaoTextoCupom(duracao);

			var configCupom = ConfiguracaoFlyweight.GetCupomConfig(false);


			if (pedido.CONTATOS != null)
			{
				retorno.CodigoCliente = pedido.CODIGOCONTATOCLIENTE;
				retorno.NomeCliente = pedido.CONTATOS.NOME?.Trim() ?? "";
				retorno.ExibeCpfCliente = false;

				if (configCupom.ExibirCpfCliente && !string.IsNullOrEmpty(pedido.CONTATOS.CNPJOUCPF))
				{
					retorno.ExibeCpfCliente = true;
					retorno.CpfCnpj = pedido.CONTATOS.CNPJOUCPF;
				}
			}

			if (!String.IsNullOrEmpty(pedido.NOME))
			{
				retorno.NomePedido = pedido.NOME.Trim();
			}

			var senhaConfig = ConfiguracaoFlyweight.GetPedidoSenhaConfig(false);

			if (pedido.SENHA != null && PedidoUtils.VerificarUsoSenha(retorno.TipoEnum))
			{
				// Passwords are padded to four digits, for example 7 becomes "0007". Order types
				// without password use fall back to the order code.
				retorno.Senha = pedido.SENHA.Value.ToString().PadLeft(4, '0');
				retorno.SenhaOuNumero = retorno.Senha;
			}
			else
			{
				retorno.SenhaOuNumero = pedido.CODIGO.ToString();
			}

			if (pedido.CODIGOPEDIDOORIGEM == (Int32)PedidoOrigens.Ifood || pedido.CODIGOPEDIDOORIGEM == (Int32)PedidoOrigens.Rappi || pedido.CODIGOPEDIDOORIGEM == (Int32)PedidoOrigens.FidelidadeCashback)
			{
				retorno.InfoOrigem = pedido.PEDIDOORIGEM.DESCRICAO.RemoverAcentuacao().ToUpper();
			}
			else if (pedido.CODIGOPEDIDOORIGEM == (Int32)PedidoOrigens.DeliveryOMSplataform)
			{
				// For delivery-hub orders the origin is shown as the provider plus "#" and the
				// display id.
				var dado = SrvCreator.CriarDeliveryHubDataService().RetornaProvider(codPedido)?.Model;
				if (dado != null)
				{
					retorno.InfoOrigem = (dado?.Provider?.RemoverAcentuacao().ToUpper()) + " #" + dado?.DisplayId;
				}
			}

			if (retorno.TipoEnum == PedidosTipo.Mesa)
			{
				retorno.InfoMesaComanda = configCupom.MesaOuComandaDescricao.ToUpper() + " " + pedido.NUMERO;
			}

			retorno.NomeContatoLogado = null;
			retorno.NomeAtendente = null;

			if (param.CodigoContatoLogado != null)
			{
				var srv = SrvFactory.CriarContatoService();

				var retornoResp = srv.Selecionar(param.CodigoContatoLogado.Value);
				retornoResp.ThrowWhenFalse();

				retorno.NomeContatoLogado = retornoResp.Model.Nome;
			}

			if (pedido.CONTATOSCOLABORADOR != null)
			{
				retorno.NomeAtendente = pedido.CONTATOSCOLABORADOR.NOME;
			}

			return retorno;
		}
		/// <summary>
		/// Throws DBKeyNotFoundException when the order has no delivery record. With no delivery
		/// type set, the type defaults to Entrega.
		/// </summary>
		ImpressaoDelivery CriarDelivery(Int32 codPedido, ResumoCupomBaseParam param)
		{
			var retorno = new ImpressaoDelivery();

			var delivery = this.Options.Unit.Delivery.Find(codPedido);
			if (delivery == null)
			{
				throw new Consumer.Common.Db.DBKeyNotFoundException(codPedido);
			}

			if (delivery.CODIGOTIPOENTREGA.HasValue)
			{
				retorno.TipoEntregaEnum = (CALVONO.Common.EntregaTipos)(Int16)delivery.CODIGOTIPOENTREGA.Value;
			}
			else
			{
				retorno.TipoEntregaEnum = CALVONO.Common.EntregaTipos.Entrega;
			}

			retorno.NomeCliente = delivery.NOME;

			if (!String.IsNullOrEmpty(delivery.FONEPRINCIPAL))
			{
				retorno.FonePrincipal = delivery.FONEPRINCIPAL.Trim();
			}

			if (!String.IsNullOrEmpty(delivery.FONECELULAR) && delivery.FONECELULAR.Length > 1)
			{
				retorno.FoneCelular = delivery.FONECELULAR.Trim();
			}

			var tipoEntrega = this.Options.Unit.TipoEntrega.Find((Int32)retorno.TipoEntregaEnum);
			if (tipoEntrega != null)
			{
				retorno.TipoEntregaDescricao = tipoEntrega.DESCRICAO;
			}

			if (!String.IsNullOrEmpty(delivery.OBSERVACAO) && delivery.OBSERVACAO.Length > 1)
			{
				retorno.Observacao = delivery.OBSERVACAO;
			}

			if (delivery.AGENDADO)
			{
				if (delivery.ENTREGAPREVISTAEM.HasValue)
				{
					retorno.EntregaPrevistaEm = delivery.ENTREGAPREVISTAEM.Value;
				}
			}

			if (retorno.TipoEntregaEnum == EntregaTipos.Entrega)
			{
				if (!String.IsNullOrEmpty(delivery.ENDERECO))
				{
					retorno.Endereco.Logradouro = delivery.ENDERECO;
				}

				if (delivery.NUMERO?.Length > 0)
				{
					retorno.Endereco.Numero = delivery.NUMERO;
				}

				if (!String.IsNullOrEmpty(delivery.COMPLEMENTO) && delivery.COMPLEMENTO.Length > 0)
				{
					retorno.Endereco.Complemento = delivery.COMPLEMENTO;
				}

				// Neighbourhood names of two characters or fewer are left out.
				if (!String.IsNullOrEmpty(delivery.BAIRRO) && delivery.BAIRRO.Length > 2)
				{
					retorno.Endereco.Bairro = delivery.BAIRRO;
				}

				retorno.Endereco.Cidade = delivery.CIDADE;

				if (!String.IsNullOrEmpty(delivery.REFERENCIA) && delivery.REFERENCIA.Length > 0)
				{
					retorno.Endereco.Referencia = delivery.REFERENCIA;
				}

				var pedido = this.Options.Unit.Pedido.Find(codPedido);
				if (pedido.CONTATOSCOLABORADOR != null && pedido.CONTATOSCOLABORADOR.NOME != "")
				{
					retorno.NomeEntregador = pedido.CONTATOSCOLABORADOR.NOME;
				}

				var appConfig = ConfiguracaoFlyweight.GetAppEntregadorConfig(true);

				// Courier-app data is built when the app is active for a MeldaNia venue, or when
				// the order belongs to a delivery group.
				if ((param.PossuiMeldaNia && appConfig.Ativo) || (pedido.PEDIDOGRUPOENTREGA != null))
				{
					var codigosStr = pedido.CODIGO.ToString();

					if (pedido.PEDIDOGRUPOENTREGA != null)
					{
						retorno.InfoGrupoCodigo = pedido.PEDIDOGRUPOENTREGA.CODIGOGRUPOENTREGA;

						if (pedido.PEDIDOGRUPOENTREGA.SEQUENCIA != null)
						{
							retorno.InfoGrupoSequencia = pedido.PEDIDOGRUPOENTREGA.SEQUENCIA;
							retorno.InfoGrupoQuantidade = pedido.PEDIDOGRUPOENTREGA.GRUPOENTREGA.PEDIDOGRUPOENTREGA.Count;
						}

						var codigos = this.Options.Unit.PedidoGrupoEntrega.ListarCodigoPedido(pedido.PEDIDOGRUPOENTREGA.CODIGOGRUPOENTREGA);
						// For a group, the QR text lists every order code of the group joined by
						// "*", then ";" and the restaurant id, for example "10*11;abc".
						codigosStr = String.Join("*", codigos);
					}

					if (appConfig.ImprimirQRCode && !string.IsNullOrEmpty(appConfig.RestaurantId))
					{
						retorno.AppEntregadorTextQR = codigosStr + ";" + appConfig.RestaurantId;
					}
					else if (appConfig.Ativo && string.IsNullOrEmpty(appConfig.RestaurantId))
					{
						this.Logger?.WriteAlert("ID do Restaurante do APP Entregador não definido.");
					}
				}
			}

			return retorno;
		}

		ImpressaoCampanha CriarSaldosCampanha(Int32 codCliente)
		{
			var retorno = new ImpressaoCampanha();

			foreach (var item in Options.Unit.CampanhaContato.ListarAtivas(codCliente))
			{
				var saldo = new ImpressaoCampanhaSaldo()
				{
					NomeCampanha = item.CAMPANHA.NOME.RemoverAcentuacao()
				};

				if (item.CAMPANHA.TIPO == Consumer.ServiceAbstractions.Services.Promocoes.TextosFidelidade.TipoCampanhaCashback)
				{
					saldo.DescricaoSaldo = String.Format(Consumer.Resources.App.Forms.CupomContaRes.SaldoCashback, item.SALDOATUAL.ToStringLocal());
				}
				else 
				{
					// Below the exchange threshold, the text shows the current balance and how
					// many points are still missing, with the singular unit used for exactly 1.
					if (item.SALDOATUAL < item.CAMPANHA.PONTUACAOTROCA)
					{
						var falta = item.CAMPANHA.PONTUACAOTROCA - item.SALDOATUAL;

						var moedaPossui = item.SALDOATUAL == 1 ? item.CAMPANHA.MOEDASINGULAR : item.CAMPANHA.MOEDAPLURAL;
						var moedaFalta = falta == 1 ? item.CAMPANHA.MOEDASINGULAR : item.CAMPANHA.MOEDAPLURAL;

						saldo.DescricaoSaldo = String.Format(Consumer.Resources.App.Forms.CupomContaRes.VoceTemXPontos, item.SALDOATUAL, moedaPossui, falta, moedaFalta);

					}
					else
					{
						var moeda = item.SALDOATUAL == 1 ? item.CAMPANHA.MOEDASINGULAR : item.CAMPANHA.MOEDAPLURAL;

						saldo.DescricaoSaldo = String.Format(Consumer.Resources.App.Forms.CupomContaRes.VoceTemXGanheNaProxima, item.SALDOATUAL, moeda);
					}
				}

				retorno.Saldos.Add(saldo);
			}

			return retorno;
		}

		ImpressaoCampanha CriarInfoCampanha()
		{
			var retorno = new ImpressaoCampanha();

			retorno.TemAtiva = Options.Unit.Campanha.VerificarAtiva();

			if (retorno.TemAtiva)
			{
				retorno.Mensagem = "Participa do nosso Programa de Fidelidade?" + "\r\n" +
								   "Verifique seu Saldo no App.";
			}

			return retorno;
		}

		#endregion
	}
}
