/*
 * Records stock outflows and returns for order items. LancarSaida posts a Saida for the item's own
 * product when that product is stock-controlled. It then calls LancarSaidaFichaInternal, which
 * posts a Saida for each Insumos entry on that product's technical sheet, scaled by the item
 * quantity. Every posting goes through AdicionarMovimentacaoInternal, which also writes the
 * product balance. Products that end below zero are collected into SemEstoque, and reaching the
 * minimum can queue a notification. LancarDevolucao reverses each unreversed Saida of an item with
 * a Devolucao movement and links the two through AtribuirEstornoInternal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.Common;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Produtos.EstoqueModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Produtos
{
	public partial class EstoqueService : ServiceUnit, IEstoqueService
	{
		/// <summary>
		/// Returns success with SemEstoque set to the list of sheet inputs whose balance went below
		/// zero, which may be empty. Rule violations leave as RuleValidationException, and the
		/// caller LancarSaida turns them into a failed response.
		/// </summary>
		private SingleResponse<EstoqueSaidaResposta> LancarSaidaFichaInternal(int codItemPedido, LancamentoSaidaFichaParam param)
		{
			string msg;
			var retorno = new EstoqueSaidaResposta();
			var semEstoqueTotal = new List<ItemSemEstoque>();

			#region Lançamento no Estoque
			var fichas = Options.Unit.ProdutoFicha.ListarProdutoFicha(param.CodigoProdutoDetalhe, ProdutoTipos.Insumos);
			// With no inputs on the sheet it returns success with a message and leaves SemEstoque
			// unset, which is why LancarSaida checks it for null.
			if (fichas.Count() == 0)
			{
				msg = string.Format("Item do pedido {0} não possui complementos", codItemPedido);
				return new SingleResponse<EstoqueSaidaResposta>(true, msg, retorno);
			}

			var estCfg = ConfiguracaoFlyweight.GetEstoqueConfig(false);
			foreach (var ficha in fichas)
			{
				var lancar = true;
				// An existing ItemPedidoFicha row with no DATAUPDATE is stamped with the current
				// time, and that input is not posted in this call. A row that is already stamped,
				// or no row at all, lets the input be posted.
				var itemFicha = Options.Unit.ItemPedidoFicha.SelecionarItemProduto(codItemPedido, ficha.CODIGOPRODUTODETALHEITEM);
				if (itemFicha != null)
				{
					if (!itemFicha.DATAUPDATE.HasValue)
					{
						itemFicha.DATAUPDATE = DateTime.Now;
						Options.Unit.ItemPedidoFicha.Modify(itemFicha);
						lancar = false;
					}
				}

				if (lancar)
				{
					var prodDet = Options.Unit.ProdutoDetalhe.Find(ficha.CODIGOPRODUTODETALHEITEM);
					if (prodDet == null)
						throw new RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, ficha));

					if (prodDet.ESTOQUECONTROLADO)
					{
						// The quantity is the item quantity times the sheet quantity, with a
						// missing sheet quantity counting as 0, passed to Truncar with 4. For
						// example, 3 items at 0.25 per item gives 0.75.
						var qtdMovimentacao = FormatacaoHelper.Truncar((param.QuantidadeItem) * (ficha.QUANTIDADE ?? 0), 4);
						var movimenta = new NovaMovimentacaoModel
						{
							Tipo = TiposMovimentacao.Saida,
							CodigoUsuario = param.CodigoUsuario,
							CodigoProdutoDetalhe = ficha.CODIGOPRODUTODETALHEITEM,
							CodigoItemPedido = codItemPedido,
							Quantidade = qtdMovimentacao,
							Observacao = param.Observacao,
							Momento = param.Momento,
						};

						movimenta.GetValidationResponse().ThrowWhenFalse();

						// The movement and the product balance are already written when the
						// negative check below runs, so a throw there comes after both.
						var resp = AdicionarMovimentacaoInternal(movimenta);
						if (resp.QtdEstoqueFinal < 0)
						{
							semEstoqueTotal.Add(new ItemSemEstoque
							{
								CodigoProdutoDetalhe = prodDet.CODIGO,
								NomeProduto = prodDet.PRODUTOS.NOME,
								TipoProduto = prodDet.PRODUTOS.PRODUTOTIPO.DESCRICAO,
								NomeProdutoOrigem = param.NomeProdutoOrigem
							});

							//O estoque ficou negativo, irá inserir o insumo sem escrituração;
							//Caso tenha configurado para Não Permitir insumos com Saldo Negativo irá gerar erro
							if (!estCfg.PermiteEstoqueNegativoInsumos)
							{
								// Uses the insumos flag, which is separate from the products flag
								// that LancarSaida checks for the main product.
								throw new RuleValidationException(string.Format("Não é permitido inserir insumos com saldo negativo! Insumo: {0} - {1}.", prodDet.CODIGO, prodDet.PRODUTOS.NOME));
							}
						}

						// The test is at or below the minimum, so the notice is sent again on
						// every later posting while the balance stays there. This includes
						// negative balances that are also listed in SemEstoque.
						if (resp.QtdEstoqueFinal <= prodDet.ESTOQUEMINIMO && estCfg.NotificaEstoqueMinimo)
						{
							var info = new InfoDetalhe
							{
								Mensagem = "Estoque mínimo atingido",
								Detalhe = $"O insumo '{prodDet.PRODUTOS.NOME}' atingiu seu estoque mínimo: {resp.QtdEstoqueFinal}"
							};

							NotificarInternal(info);
						}
					}
				}
			}

			retorno.SemEstoque = semEstoqueTotal;
			return new SingleResponse<EstoqueSaidaResposta>(retorno);
			#endregion
		}

		/// <summary>
		/// Stores on the original movement the code of the movement that reversed it and stamps
		/// DATAUPDATE. A non-null CODIGOMOVIMENTACAOESTORNO keeps the original out of later
		/// LancarDevolucao queries.
		/// </summary>
		private void AtribuirEstornoInternal(int codMovimentacao, int codMovEstorno, DateTime momento)
		{
			var estoqueMov = Options.Unit.EstoqueMovimentacao.Find(codMovimentacao);
			estoqueMov.CODIGOMOVIMENTACAOESTORNO = codMovEstorno;
			estoqueMov.DATAUPDATE = momento;
			Options.Unit.EstoqueMovimentacao.Modify(estoqueMov);
		}

		public SingleResponse<EstoqueSaidaResposta> LancarSaida(int codItemPedido, LancamentoEstoqueParam param)
		{
			var semEstoqueTotal = new List<ItemSemEstoque>();
			var errors = param.Observacao;

			try
			{
				var itemPedido = Options.Unit.PedidoItem.Find(codItemPedido);
				if (itemPedido == null) throw new RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, codItemPedido));
				// Value throws when the item has no CODIGOPRODUTODETALHE, and the general catch
				// below logs that.
				var codProdutoDetalhe = itemPedido.CODIGOPRODUTODETALHE.Value;

				// The absolute value keeps a negative order quantity posting as an outflow. A zero
				// quantity returns success and posts nothing for either the product or its sheet.
				var qtdMovimentacao = Math.Abs(itemPedido.QUANTIDADE ?? 0);
				if (qtdMovimentacao == 0)
				{
					var msg = string.Format("Item do pedido {0} não gerou lançamento", codItemPedido);
					return new SingleResponse<EstoqueSaidaResposta>(true, msg);
				}

				var estCfg = ConfiguracaoFlyweight.GetEstoqueConfig(false);
				var produtoDetalhe = Options.Unit.ProdutoDetalhe.Find(codProdutoDetalhe);
				if (produtoDetalhe == null)
				{
					throw new RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, codProdutoDetalhe));
				}

				if (string.IsNullOrEmpty(errors))
				{
					// Builds the default text as "Venda de complemento X do pedido 42" for
					// Complementos, or "Venda de X do pedido 42" otherwise. The same text is used
					// for the sheet movements.
					var plural = produtoDetalhe.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Complementos ? " complemento " : " ";
					errors = string.Format("Venda de{0}{1} do pedido {2}", plural, itemPedido.NOMEPRODUTO, itemPedido.CODIGOPEDIDO);
				}

				#region Lançamento no Estoque do Produto Principal
				if (produtoDetalhe.ESTOQUECONTROLADO)
				{
					// The movement time is the item's DATAHORACADASTRO, not param.Momento, and the
					// sheet movements use the same time.
					var movimenta = new NovaMovimentacaoModel
					{
						Tipo = TiposMovimentacao.Saida,
						CodigoUsuario = param.CodigoUsuario,
						CodigoProdutoDetalhe = codProdutoDetalhe,
						CodigoItemPedido = codItemPedido,
						Quantidade = qtdMovimentacao,
						Observacao = errors,
						Momento = itemPedido.DATAHORACADASTRO,
					};

					movimenta.GetValidationResponse().ThrowWhenFalse();

					var resp = AdicionarMovimentacaoInternal(movimenta);
					if (resp.QtdEstoqueFinal < 0)
					{
						semEstoqueTotal.Add(new ItemSemEstoque
						{
							CodigoProdutoDetalhe = produtoDetalhe.CODIGO,
							NomeProduto = produtoDetalhe.PRODUTOS.NOME,
							TipoProduto = produtoDetalhe.PRODUTOS.PRODUTOTIPO.DESCRICAO,
							NomeProdutoOrigem = itemPedido.NOMEPRODUTO
						});

						//O estoque ficou negativo, irá inserir o insumo sem escrituração;
						//Caso tenha configurado para Não Permitir insumos com Saldo Negativo irá gerar erro
						if (!estCfg.PermiteEstoqueNegativoProdutos)
						{
							throw new RuleValidationException(string.Format("Não é permitido inserir produtos com saldo negativo! Produto: {0} - {1}.", produtoDetalhe.CODIGO, produtoDetalhe.PRODUTOS.NOME));
						}
					}

					if (resp.QtdEstoqueFinal <= produtoDetalhe.ESTOQUEMINIMO && estCfg.NotificaEstoqueMinimo)
					{
						var info = new InfoDetalhe
						{
							Mensagem = "Estoque mínimo atingido",
							Detalhe = $"O produto '{produtoDetalhe.PRODUTOS.NOME}' atingiu seu estoque mínimo: {resp.QtdEstoqueFinal}"
						};

						NotificarInternal(info);
					}
				}
				#endregion

				#region Lançamento no Estoque via Ficha Técnica
				// Sheet posting runs even when the main product is not stock-controlled, using the
				// same absolute quantity.
				var paramFicha = new LancamentoSaidaFichaParam
				{
					CodigoUsuario = param.CodigoUsuario,
					Observacao = errors,
					CodigoProdutoDetalhe = codProdutoDetalhe,
					QuantidadeItem = qtdMovimentacao,
					NomeProdutoOrigem = itemPedido.NOMEPRODUTO,
					Momento = itemPedido.DATAHORACADASTRO
				};

				var respFicha = LancarSaidaFichaInternal(codItemPedido, paramFicha);
				// A failed sheet response is thrown here so that the catch blocks below build the
				// returned response.
				respFicha.ThrowWhenFalse();
				if (respFicha.Model.SemEstoque != null)
				{
					semEstoqueTotal.AddRange(respFicha.Model.SemEstoque);
				}

				var retorno = new EstoqueSaidaResposta();
				// SemEstoque is set only when something went negative; otherwise it keeps the
				// default of a new EstoqueSaidaResposta.
				if (semEstoqueTotal.Count > 0) retorno.SemEstoque = semEstoqueTotal;
				return new SingleResponse<EstoqueSaidaResposta>(retorno);
				#endregion
			}
			catch (RuleValidationException rule)
			{
				// Rule violations become a failed response carrying their message and are not
				// logged. The other two catches log before they respond.
				return new SingleResponse<EstoqueSaidaResposta>(false, rule.Message);
			}
			catch (ResponseException rex)
			{
				Logger?.WriteResponse(rex.Response);
				return rex.Response.ToSingleResponse<EstoqueSaidaResposta>();
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);
				return new SingleResponse<EstoqueSaidaResposta>(ex);
			}
		}

		public IExecutionResponse LancarDevolucao(int codItemPedido, LancamentoEstoqueParam param)
		{
			IExecutionResponse respEnvio = null;
			var momento = param.Momento;
			try
			{
				var itemPedido = Options.Unit.PedidoItem.Find(codItemPedido);
				if (itemPedido == null) throw new RuleValidationException(string.Format(Resources.Services.PadraoRes.NaoLocalizado, codItemPedido));
				// Without a given moment, the server time is used for every return movement and
				// every reversal stamp in this call.
				if (!momento.HasValue) momento = Options.Unit.Db.ObterDataHoraServidor();

				var fltMov = new CALVONO.Common.Data.EF.Patterns.V2.Repositories.EFSelectParam<ESTOQUEMOVIMENTACAO>();
				// Only outflows that are not yet reversed or deleted are selected, so a second
				// call after a successful one posts nothing new.
				fltMov.Filter = f => f.CODIGOITEMPEDIDO == codItemPedido
							&& f.TIPO == TiposMovimentacao.Saida
							&& f.CODIGOMOVIMENTACAOESTORNO == null
							&& f.DATADELETE == null;
				var estoqueMovs = Options.Unit.EstoqueMovimentacao.Select(fltMov);
				foreach (var mov in estoqueMovs)
				{
					// A Saida is stored negative. A QTD of -2 becomes a Devolucao of 2, which
					// AdicionarMovimentacaoInternal keeps positive, so the balance rises by 2.
					var movimenta = new NovaMovimentacaoModel
					{
						Tipo = TiposMovimentacao.Devolucao,
						CodigoUsuario = param.CodigoUsuario,
						CodigoProdutoDetalhe = mov.CODIGOPRODUTODETALHE,
						CodigoItemPedido = mov.CODIGOITEMPEDIDO,
						Quantidade = Math.Abs(mov.QTD.Value),
						Observacao = param.Observacao,
						Momento = momento
					};

					var newMov = AdicionarMovimentacaoInternal(movimenta);
					// This must follow the add because it needs newMov.Codigo.
					AtribuirEstornoInternal(mov.CODIGO, newMov.Codigo, momento.Value);
				}

				respEnvio = new ExecutionResponse();
			}
			catch (ResponseException rex)
			{
				Logger?.WriteResponse(rex.Response);
				respEnvio = rex.Response.ToSingleResponse<EstoqueSaidaResposta>();
			}
			catch (Exception ex)
			{
				// A RuleValidationException, such as one for an unknown item, has no catch of its
				// own here, so it lands in this block and is logged.
				Logger?.WriteException(ex);
				respEnvio = new SingleResponse<EstoqueSaidaResposta>(ex);
			}

			return respEnvio;
		}
	}
}
