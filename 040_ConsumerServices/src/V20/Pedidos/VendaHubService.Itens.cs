/*
 * Order item queries, each opening a unit, calling the item service built by Factory and
 * disconnecting in finally. Failures are logged and returned as a failed response. Two private
 * helpers work on ItemEstruturaModel. VerificarEstruturaPergunta tests whether a structure counts
 * as a question structure. ReorganizarComplementosEstruturaPergunta builds a clone in which some
 * complements of multi-unit children are moved to the principal item.
 */
using System.Linq;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Services.V20.Pedidos.Extensoes;
using Consumer.Utils.Extensions.Logging;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using System;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.Common.Misc.Sequences;
using CALVONO.Common;
using CALVONO.Common.Extensions;

namespace Consumer.Services.V20.Pedidos
{
	/// <summary>
	/// Classe para a classe VendaHubService - Itens
	/// </summary>
	public partial class VendaHubService
	{
		#region PedidoItem

		public SingleResponse<PedidoItemDto> SelecionarItem(int codPedidoItem)
		{
			SingleResponse<PedidoItemDto> response;
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				response = Factory.CriarItemPedidoService(options)
					.Selecionar(codPedidoItem);
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);

				response = new SingleResponse<PedidoItemDto>(ex);
			}
			finally
			{
				options?.Disconnect();
			}

			return response;
		}

		public SingleResponse<PedidoItemVisaoModel> SelecionarItemVisao(int codPedidoItem)
		{
			SingleResponse<PedidoItemVisaoModel> response;
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				response = Factory.CriarItemPedidoService(options).
					SelecionarItemVisao(codPedidoItem);
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);

				response = new SingleResponse<PedidoItemVisaoModel>(ex);
			}
			finally
			{
				options?.Disconnect();
			}

			return response;
		}

		public ListResponse<PedidoItemVisaoEstrutura> ListarItemVisaoEstrutura(int codPedido)
		{
			ListResponse<PedidoItemVisaoEstrutura> response;
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				IItemPedidoService itemService = 
					Factory.CriarItemPedidoService(options);

				// ApenasAtivos is fixed to true, so callers of this method only ever get active
				// items.
				SelecaoEstruturaParam param = new SelecaoEstruturaParam
				{
					ApenasAtivos = true
				};


				response = itemService.ListarItemVisaoEstrutura(codPedido, param);

			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);

				response = new ListResponse<PedidoItemVisaoEstrutura>(ex);
			}
			finally
			{
				options?.Disconnect();
			}

			return response;
		}

		public SingleResponse<ItemEstruturaModel> SelecionarEstrutura(int codPedidoItem)
		{
			SingleResponse<ItemEstruturaModel> response;
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				response = Factory.CriarItemPedidoService(options)
					.SelecionarItemEstruturaModel(codPedidoItem);
			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);

				response = new SingleResponse<ItemEstruturaModel>(ex);
			}
			finally
			{
				options?.Disconnect();
			}

			return response;
		}

		public ListResponse<ItemEstruturaModel> ListarEstrutura(int codPedido)
		{
			ListResponse<ItemEstruturaModel> response;
			IUnitOptions options = null;

			try
			{
				options = UnitUtils.Create(Logger, DbSettings);
				IItemPedidoService itemService =
					Factory.CriarItemPedidoService(options);

				// Same fixed filter as the visao listing: only active items.
				SelecaoEstruturaParam param = new SelecaoEstruturaParam
				{
					ApenasAtivos = true
				};

				response = itemService.ListarItemEstruturaModel(codPedido, param);

			}
			catch (Exception ex)
			{
				Logger?.WriteException(ex);

				response = new ListResponse<ItemEstruturaModel>(ex);
			}
			finally
			{
				options?.Disconnect();
			}

			return response;
		}

		private bool VerificarEstruturaPergunta(ItemEstruturaModel estrutura)
		{
			// For example, a principal Pergunta with Quantidade 1 and one Pergunta child gives
			// true. Quantidade 2 gives false whatever the children are, and a principal of another
			// type gives false.
			bool estruturaPergunta = false;

			// Só é estrutura de pergunta se o item principal for Pergunta
			// e tiver apenas 1 unidade
			if (estrutura.Principal.Item.TipoItem != PedidoItemTipos.Pergunta
				|| estrutura.Principal.Item.Quantidade > decimal.One)
				return estruturaPergunta;

			// Se tiver pelo menos um filho Pergunta, é estrutura de pergunta
			if (estrutura.Filhos.Any(r => r.Content.Item.TipoItem == PedidoItemTipos.Pergunta))
				estruturaPergunta = true;

			return estruturaPergunta;
		}

		private ItemEstruturaModel ReorganizarComplementosEstruturaPergunta(ItemEstruturaModel estrutura)
		{
			// The work is done on a clone, whose Filhos list is replaced by a new one and refilled
			// in the source order.
			var estruturaReorganizada = estrutura.Clone();

			// The principal needs a list, because complements moved out of children are added to
			// it.
			if (estruturaReorganizada.Principal.Complementos == null)
				estruturaReorganizada.Principal.Complementos = new SequenceList32<ItemModel>();

			estruturaReorganizada.Filhos = new SequenceList32<ItemGrupoModel>();

			foreach (Sequence32<ItemGrupoModel> filho in estrutura.Filhos)
			{
				var filhoReorganizado = filho.Clone();

				if (filhoReorganizado.Content.Complementos == null)
					filhoReorganizado.Content.Complementos = new SequenceList32<ItemModel>();

				// Both the test and the remainder below read the source child's quantity, not the
				// clone's.
				bool isSimplesFilho = filho.Content.Item.Quantidade == decimal.One;

				// Item simples (quantidade = 1) ou sem complementos
				// é mantido como está
				if (isSimplesFilho
					|| filho.Content.Complementos == null)
				{
					estruturaReorganizada.Filhos.Add(filhoReorganizado);
					continue;
				}

				// A child with several units and complements gets an empty list, rebuilt from the
				// source complements.
				filhoReorganizado.Content.Complementos = new SequenceList32<ItemModel>();
				// For example, with a child Quantidade of 2, a complement of 4 gives 4 % 2 = 0 and
				// stays with the child, while 3 gives 1 and moves to the principal. A child
				// Quantidade of 0 makes the decimal % throw DivideByZeroException.
				foreach (Sequence32<ItemModel> complemento in filho.Content.Complementos)
				{
					// Se for múltiplo da quantidade do filho, mantém no filho
					if (((complemento.Content.Quantidade % filho.Content.Item.Quantidade) == 0))
					{
						filhoReorganizado.Content.Complementos.Add(complemento);
						continue;
					}

					estruturaReorganizada.Principal.Complementos.Add(complemento);
				}

				// Every child is added back, so the clone keeps the same number and order of
				// children as the source.
				estruturaReorganizada.Filhos.Add(filhoReorganizado);
			}

			return estruturaReorganizada;
		}

		#endregion
	}
}
