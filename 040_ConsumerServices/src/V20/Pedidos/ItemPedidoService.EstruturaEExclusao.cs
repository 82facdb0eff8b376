/*
 * Builds order-item view models and handles deleting items, deleting a whole order, transferring
 * items between orders and saving removed ficha entries. Item structures come from the generic
 * CriarEstruturaTInternal and CriarEstruturaVisaoInternal builders. CriarItemModelInternal is
 * passed to them as the mapper callback and adds parsed observations and saved ficha removals to
 * each mapped item. Deletion is a soft delete that stamps DATADELETE, posts stock returns and
 * recurses down the item structure. Public methods turn ResponseException and other exceptions
 * into logged response objects instead of throwing.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral.LogModels;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Produtos.EstoqueModels;
using Consumer.Services.V20.Pedidos.Extensoes;
using Consumer.Services.V20.Produtos;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.V20.Pedidos
{
    public partial class ItemPedidoService : ServiceUnit, IItemPedidoService
    {
        #region Observações

        /// <summary>
        /// Splits detalhe on commas, dropping empty entries, and looks each token up as an
        /// observation of the given category. Found tokens go into Lista with their code and
        /// description. Unfound tokens that start with the RemoverItemFicha prefix are dropped, and
        /// all other unfound tokens are collected into Livre. Example: "12,abc,,7" where 12 and 7
        /// exist gives Lista [12, 7] and Livre built from "abc", while the empty entry between the
        /// commas is discarded.
        /// </summary>
        ItemObservacaoModel EstruturarObservacaoInternal(int codCategoria, string detalhe)
        {
            var result = new ItemObservacaoModel();
            var ignorar = new List<string>();

            // The prefix is read once, before the loop, and reused for every token.
            var remocaoFicha = srvMensagem.RemoverItemFicha;
            var listaObservacaoId = detalhe.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var observacaoId in listaObservacaoId)
            {
                var observacao = Options.Unit.Observacao.Selecionar(observacaoId, codCategoria);
                if (observacao != null)
                {
                    var observacaoDto = new ItemExibicaoInt32()
                    {
                        Chave = observacao.CODIGO,
                        Descricao = observacao.DESCRICAO
                    };

                    result.Lista.Add(observacaoDto);
                    continue;
                }

                // The prefix is checked only after the lookup fails, so a token that matches a
                // real observation is listed even if it carries the prefix.
                if (observacaoId.StartsWith(remocaoFicha))
                    continue;

                ignorar.Add(observacaoId);
            }

            // When every token was resolved or skipped, Livre keeps the model's default value.
            if (ignorar.Count > 0)
                result.Livre = ignorar.Concatenar(",", true);

            return result;
        }
        #endregion

        #region Remoção Itens Ficha
        /// <summary>
        /// Returns one entry per saved ficha row of the item, with Chave holding the product-detail
        /// code and an empty Descricao. This is the read side of AdicionarItensFichaInternal. An
        /// item with no saved rows yields an empty list.
        /// </summary>
        List<ItemExibicaoInt32> SelecionarExclusaoFichaInternal(int codItem)
        {
            var result = new List<ItemExibicaoInt32>();
            var itensSalvos = Options.Unit.ItemPedidoFicha.ListarItem(codItem);

            foreach (var itemFicha in itensSalvos)
            {
                var itemRemocao = new ItemExibicaoInt32()
                {
                    Chave = itemFicha.CODIGOPRODUTODETALHE,
                    Descricao = ""
                };
                result.Add(itemRemocao);

            }
            return result;
        }
        #endregion

        #region ItemPedidoModel

        /// <summary>
        /// Mapper callback used by the structure builders, so it runs once per item row. It maps
        /// the row first, then resolves the category from the product detail, because observation
        /// codes are looked up per category. Reading CODIGOPRODUTODETALHE.Value throws
        /// InvalidOperationException when the column is null.
        /// </summary>
        private ItemModel CriarItemModelInternal(ITENSPEDIDO item)
        {
            var result = MapperItem.MapItemModel(item);

            var codCategoria = Options.Unit.ProdutoDetalhe.SelecionarCategoria(item.CODIGOPRODUTODETALHE.Value);
            var observacao = this.EstruturarObservacaoInternal(codCategoria, item.DETALHES);
            result.Observacao = observacao;

            var fichaRemocao = SelecionarExclusaoFichaInternal(item.CODIGO);
            result.ItensFichaRemocao = fichaRemocao;

            return result;
        }

        /// <summary>
        /// Clones the structure and clears the parent-item and campaign-contact codes, so the copy
        /// carries no link to the original's parent or campaign contact.
        /// </summary>
        private ItemEstruturaModel PrepararCopiaEstruturaInternal(ItemEstruturaModel estrutura)
        {
            var result = estrutura.Clone();

            result.CodigoItemPai = null;
            result.CodigoCampanhaContato = null;

            return result;
        }

        /// <summary>
        /// Works on a clone and walks every level: the main item, its complements, each child item
        /// and that child's complements, calling LimparValores(false) on each. Only the main item
        /// also has RemoverPromocao(true) applied.
        /// </summary>
        ItemEstruturaModel LimparValores(ItemEstruturaModel estrutura)
        {
            var result = estrutura.Clone();

            result.Principal.Item.LimparValores(false);
            result.Principal.Item.RemoverPromocao(true);

            foreach (var complemento in result.Principal.Complementos)
            {
                complemento.Content.LimparValores(false);
            }

            foreach (var filho in result.Filhos)
            {
                filho.Content.Item.LimparValores(false);

                foreach (var complemento in filho.Content.Complementos)
                {
                    complemento.Content.LimparValores(false);
                }
            }

            return result;
        }
        /// <summary>
        /// Mirrors LimparValores: clones, then calls LimparImpressao on the main item, its
        /// complements, each child and each child's complements.
        /// </summary>
        public ItemEstruturaModel LimparImpressao(ItemEstruturaModel estrutura)
        {
            var result = estrutura.Clone();

            result.Principal.Item.LimparImpressao();

            foreach (var complemento in result.Principal.Complementos)
            {
                complemento.Content.LimparImpressao();
            }

            foreach (var filho in result.Filhos)
            {
                filho.Content.Item.LimparImpressao();

                foreach (var complemento in filho.Content.Complementos)
                {
                    complemento.Content.LimparImpressao();
                }
            }

            return result;
        }
        #endregion

        #region ItemPedidoEstrutura

        /// <summary>
        /// Builds the structure of one item through the generic builder, with
        /// CriarItemModelInternal as the per-item mapper and QuantidadePai left null.
        /// </summary>
        ItemEstruturaModel CriarItemEstruturaModelInternal(int codPedidoItem, bool qtdFilhoDependePai, bool somenteFilhosAtivos)
        {
            var param = new CriacaoItemGrupoParam<ItemModel>()
            {
                QuantidadeFilhoDependePai = qtdFilhoDependePai,
                MapperCallback = CriarItemModelInternal,
                QuantidadePai = null,
                SomenteFilhosAtivos = somenteFilhosAtivos
            };

            var result = this.CriarEstruturaTInternal<ItemEstruturaModel, ItemGrupoModel, ItemModel>(codPedidoItem, param);

            // CodigoItemPai is taken from the stored row of the requested item after the structure
            // is built, because the builder parameters carry no parent code.
            var pai = Options.Unit.PedidoItem.Find(codPedidoItem);
            result.CodigoItemPai = pai.CODIGOPAI;

            return result;
        }

        public SingleResponse<ItemEstruturaModel> SelecionarItemEstruturaModel(int codPedidoItem)
        {
            try
            {
                // Both flags are true here, so child quantities follow the parent and only active
                // children are included.
                var result = CriarItemEstruturaModelInternal(codPedidoItem, true, true);
                return new SingleResponse<ItemEstruturaModel>(result);
            }
            catch (ResponseException res)
            {
                // A ResponseException already carries a prepared response, which is logged and
                // converted. Any other exception is logged and wrapped in a new response.
                Logger?.WriteResponse(res.Response);
                return res.Response.ToSingleResponse<ItemEstruturaModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ItemEstruturaModel>(ex);
            }
        }

        public ListResponse<ItemEstruturaModel> ListarItemEstruturaModel(int codPedido, SelecaoEstruturaParam param)
        {
            try
            {
                // The two false constructor flags are passed as they are. IgnorarItensServico is
                // copied from the request to decide whether service items are skipped.
                var filtro = new ServiceAbstractions.Repositories.Models.FiltroItem(param.ApenasAtivos, false, false)
                {
                    IgnorarItensServico = param.IgnorarItensServico
                };

                var itens = Options.Unit.PedidoItem.ListarPorPedido(codPedido, filtro);
                // All items of the order are loaded in one query and then grouped into structures,
                // with each item mapped through CriarItemModelInternal.
                var estruturas = this.CriarEstruturaVisaoInternal<ItemEstruturaModel, ItemGrupoModel, ItemModel>(itens, this.CriarItemModelInternal);

                var result = new ListResponse<ItemEstruturaModel>(estruturas);
                return result;
            }
            catch (ResponseException res)
            {
                Logger?.WriteResponse(res.Response);
                return res.Response.ToListResponse<ItemEstruturaModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<ItemEstruturaModel>(ex);
            }
        }

        public SingleResponse<ItemEstruturaModel> CopiarItemEstruturaModel(int codPedidoItem, bool manterValores)
        {
            try
            {
                // Uses the same build as SelecionarItemEstruturaModel, so a copy includes only
                // active children.
                var estrutura = CriarItemEstruturaModelInternal(codPedidoItem, true, true);

                var result = PrepararCopiaEstruturaInternal(estrutura);
                // When values are not kept, values are cleared first and printing data second, and
                // each step returns a fresh clone. When they are kept, only the parent and
                // campaign links are cleared.
                if (!manterValores)
                {
                    result = LimparValores(result);
                    result = LimparImpressao(result);
                }

                return new SingleResponse<ItemEstruturaModel>(result);
            }
            catch (ResponseException res)
            {
                Logger?.WriteResponse(res.Response);
                return res.Response.ToSingleResponse<ItemEstruturaModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ItemEstruturaModel>(ex);
            }
        }

        ItemPedidoEstrutura SelecionarItemPedidoEstruturaInternal(int codPedidoItem)
        {
            // Value-only variant: child quantity does not depend on the parent, and
            // SomenteFilhosAtivos is not set, so it keeps the parameter's default.
            var param = new CriacaoItemGrupoParam<ItemValorModel>()
            {
                QuantidadeFilhoDependePai = false,
                MapperCallback = MapperItem.MapItemValorModel,
                QuantidadePai = null
            };

            var result = this.CriarEstruturaTInternal<ItemPedidoEstrutura, ItemPedidoGrupo, ItemValorModel>(codPedidoItem, param);
            return result;
        }
        #endregion

        #region Excluir

        /// <summary>
        /// Soft delete: the row is loaded through the validation select, stamped with param.Momento
        /// and saved, not removed.
        /// </summary>
        void ExcluirInternal(int codPedidoItem, LancamentoEstoqueDevolucaoParam param)
        {
            var item = SelecionarValidacaoInternal(codPedidoItem);
            item.DATADELETE = param.Momento;

            Options.Unit.PedidoItem.Modify(item);
        }

        /// <summary>
        /// Deletes the item, posts its stock return if it applies, then recurses into every code
        /// returned by ListarEstruturaCodigo with the same param, so the whole tree shares one
        /// timestamp and return list.
        /// </summary>
        void ExcluirEstruturaInternal(int codPedidoItem, LancamentoEstoqueDevolucaoParam param)
        {
            ExcluirInternal(codPedidoItem, param);

            // A null DevolucaoEstoque returns stock for every item in the tree, while a list
            // limits returns to the codes it contains. Example: with list [10], deleting 10 whose
            // child is 11 returns stock for 10, and 11 is deleted without a return.
            var devolucaoItem = param.DevolucaoEstoque?.Exists(r => r == codPedidoItem) ?? false;
            if (param.DevolucaoEstoque == null || devolucaoItem)
            {
                // A failed return throws through ThrowWhenFalse and stops the recursion, and the
                // public caller turns that exception into its response.
                this.srvEstoque.LancarDevolucao(codPedidoItem, param).ThrowWhenFalse();
            }

            var listaCodigo = Options.Unit.PedidoItem.ListarEstruturaCodigo(codPedidoItem);
            if (listaCodigo.Count() == 0)
                return;

            foreach (var codigo in listaCodigo)
            {
                ExcluirEstruturaInternal(codigo, param);
            }
        }

        void ProcessarRemocaoInternal(int codPedidoItem, ExclusaoItemParam param)
        {
            // The server time is read once here, so every item deleted in this call gets the same
            // DATADELETE.
            var estoque = new LancamentoEstoqueDevolucaoParam()
            {
                CodigoUsuario = param.CodigoUsuario,
                Observacao = param.Motivo,
                Momento = Options.Unit.Db.ObterDataHoraServidor(),
                DevolucaoEstoque = param.DevolucaoEstoque
            };

            ExcluirEstruturaInternal(codPedidoItem, estoque);
        }

        void CriarLogInternal(int codPedidoItem, ExclusaoItemParam param)
        {
            // The order code for the log is read from the stored item row, which still exists
            // after the soft delete.
            var item = Options.Unit.PedidoItem.Find(codPedidoItem);
            var logParam = new NovoLogParam()
            {
                CodigoPedido = item.CODIGOPEDIDO,
                CodigoItemPedido = codPedidoItem,
                CodigoUsuario = param.CodigoUsuario,
                CodigoUsuarioAdmin = param.CodigoUsuarioAdmin,
                Motivo = param.Motivo
            };

            srvLog.Criar(logParam).ThrowWhenFalse();
        }

        public IExecutionResponse Excluir(int codPedidoItem, ExclusaoItemParam param)
        {
            try
            {
                // The removal runs before the log, so a log entry is written only after the whole
                // structure was processed without an exception.
                ProcessarRemocaoInternal(codPedidoItem, param);
                CriarLogInternal(codPedidoItem, param);

                return new ExecutionResponse();
            }
            catch (ResponseException res)
            {
                Logger?.WriteResponse(res.Response);
                return res.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                // The failure path returns a SingleResponse carrying the exception, which is typed
                // as IExecutionResponse for the caller.
                return new SingleResponse<ServiceAbstractions.Services.Pedidos.PedidoModels.PedidoDto>(ex);
            }
        }

        public IExecutionResponse ExcluirPedido(int codPedido, ServiceAbstractions.Services.Pedidos.PedidoModels.ExclusaoPedidoParam param)
        {
            try
            {
                var request = new ExclusaoItemParam()
                {
                    CodigoUsuario = param.CodigoUsuario,
                    CodigoUsuarioAdmin = param.CodigoUsuarioAdmin,
                    Motivo = param.Motivo,
                    DevolucaoEstoque = param.DevolucaoEstoque
                };

                // Only main items are listed, because ProcessarRemocaoInternal recurses into their
                // children. Unlike Excluir, no log entry is written, and the first exception stops
                // the loop.
                var listaItens = Options.Unit.PedidoItem.ListarEstruturaCodigoPrincipalPedido(codPedido);
                foreach (var codItem in listaItens)
                {
                    ProcessarRemocaoInternal(codItem, request);
                }

                var result = new ExecutionResponse();
                return result;
            }
            catch (ResponseException res)
            {
                Logger?.WriteResponse(res.Response);
                return res.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new SingleResponse<ServiceAbstractions.Services.Pedidos.PedidoModels.PedidoDto>(ex);
            }
        }
        #endregion

        #region Pedido Transf.
        /// <summary>
        /// Moves an item by saving a clone under the destination order and soft-deleting the
        /// original. The clone is stamped with the given moment, marked JUNCAOMESA Sim and points
        /// back to the source through CODIGOITEMORIGEM. The item is rejected if it is already
        /// cancelled or already belongs to the destination order.
        /// </summary>
        void TransferirItemInternal(int codItem, int codPedidoDestino, DateTime momento)
        {
            var item = SelecionarValidacaoInternal(codItem);
            if (item.DATADELETE != null)
                throw new RuleValidationException($"Item {codItem} já cancelado.");
            if (item.CODIGOPEDIDO == codPedidoDestino)
                throw new RuleValidationException($"Pedido de origem e destino é o mesmo.");

            var itemCopia = item.Clone<ITENSPEDIDO>();
            itemCopia.CODIGOPEDIDO = codPedidoDestino;
            itemCopia.DATAHORACADASTRO = momento;
            itemCopia.JUNCAOMESA = OpcoesSN.Sim;
            itemCopia.CODIGOITEMORIGEM = item.CODIGO;
            Options.Unit.PedidoItem.Modify(itemCopia);

            item.DATADELETE = momento;
            Options.Unit.PedidoItem.Modify(item);

            // CODPEDIDOORIGEM is read from the original, whose order code was not changed.
            // INSERIDOEM takes a fresh server time instead of momento.
            var itemPedidoTransf = new ITEMPEDIDOTRANSF
            {
                INSERIDOEM = Options.Unit.Db.ObterDataHoraServidor(),
                CODITEMPEDIDO = item.CODIGO,
                CODPEDIDOORIGEM = item.CODIGOPEDIDO.Value,
                CODPEDIDODESTINO = codPedidoDestino
            };
            Options.Unit.ItemPedidoTransf.Add(itemPedidoTransf);
        }

        /// <summary>
        /// Records transfer links only. Each item of the source order is validated as in
        /// TransferirItemInternal, and one ITEMPEDIDOTRANSF row is added per item with the shared
        /// momento. No item is copied or deleted.
        /// </summary>
        public IExecutionResponse VincularTransferenciaPedido(int codPedidoOrigem, int codPedidoDestino)
        {
            try
            {
                var momento = Options.Unit.Db.ObterDataHoraServidor();
                var codigos = Options.Unit.PedidoItem.ListarCodigoPorPedido(codPedidoOrigem, true);
                foreach (var codigo in codigos)
                {
                    var item = SelecionarValidacaoInternal(codigo);
                    // The first cancelled or already-moved item throws and ends the loop.
                    if (item.DATADELETE != null)
                        throw new RuleValidationException($"Item {codigo} já cancelado.");
                    if (item.CODIGOPEDIDO == codPedidoDestino)
                        throw new RuleValidationException($"Pedido de origem e destino é o mesmo.");

                    var itemPedidoTransf = new ITEMPEDIDOTRANSF
                    {
                        INSERIDOEM = momento,
                        CODITEMPEDIDO = item.CODIGO,
                        CODPEDIDOORIGEM = item.CODIGOPEDIDO.Value,
                        CODPEDIDODESTINO = codPedidoDestino
                    };
                    Options.Unit.ItemPedidoTransf.Add(itemPedidoTransf);
                }
                return new ExecutionResponse();
            }
            catch (Exception ex)
            {
                // Every exception, including ResponseException, is wrapped without being logged.
                return new ExecutionResponse(ex);
            }
        }
        #endregion
        #region Grava Itens Ficha Removida

        /// <summary>
        /// Adds one ITEMPEDIDOFICHA row per unchecked entry, using only its Chave, with all rows
        /// sharing one server time. Each row is validated before Add, so an invalid entry throws
        /// and stops the loop. An empty list adds nothing.
        /// </summary>
        void AdicionarItensFichaInternal(int codItemPedido, int codUsuario, List<ItemExibicaoInt32> itensFichaDesmarcados)
        {
            var momento = Options.Unit.Db.ObterDataHoraServidor();
            foreach (var codItemFichaRemocao in itensFichaDesmarcados)
            {
                var novoItemFicha = new ITEMPEDIDOFICHA()
                {
                    CODIGOITEMPEDIDO = codItemPedido,
                    CODIGOCOLABORADOR = codUsuario,
                    CODIGOPRODUTODETALHE = codItemFichaRemocao.Chave,
                    DATAINSERT = momento,
                };
                novoItemFicha.GetValidationResponse().ThrowWhenFalse();

                Options.Unit.ItemPedidoFicha.Add(novoItemFicha);
            }
        }

        #endregion
    }
}
