/*
 * Wires up the helper services of ItemPedidoService and compares an order item with the copy
 * created when it is edited. Inicializar fills the service fields from SrvFactory using Options.
 * CompararItemEditado loads the structure of the original item and of the item whose origin points
 * back to it. It compares the main items through CompararItemGrupo, then matches child items in
 * both directions to log removals, additions and per-child changes, and folds every flag into one
 * ComparacaoResult. CalcularValorItemInternal turns a quantity, an optional parent quantity and a
 * unit price into an item value.
 */
using Consumer.Common.Misc.Sequences;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.Services.All;
using Consumer.ServiceAbstractions.Services.Pedidos;
using System;
using CALVONO.Common;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using Consumer.ServiceAbstractions.Services.Promocoes;
using Consumer.Services.V20.Produtos;
using Consumer.Services.V20.Promocoes;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using CALVONO.Common.Extensions;
using Consumer.Common.Db;
using CALVONO.Consumer.Data.Entities;
using Consumer.Utils.Extensions.Logging;

namespace Consumer.Services.V20.Pedidos
{
    public partial class ItemPedidoService : ServiceUnit, IItemPedidoService
    {
        #region Fields

        /// <summary>
        /// These service fields are only assigned in Inicializar, so they stay null until it runs.
        /// </summary>
        private ICalculoPrecoService srvCalculoPreco;
        private ICampanhaService srvCampanha;
        private IEstoqueService srvEstoque;
        private ILogService srvLog;
        private IMensagemService srvMensagem;
        private IPromocaoService srvPromocao;

        #endregion

        #region Methods

        public override void Inicializar()
        {
            base.Inicializar();

            // The null-conditional call leaves each field null instead of throwing when SrvFactory
            // is null.
            srvCalculoPreco = SrvFactory?.CriarCalculoPrecoService(Options);
            srvCampanha = SrvFactory?.CriarCampanhaService(Options);
            srvEstoque = SrvFactory?.CriarEstoqueService(Options);
            srvLog = SrvFactory?.CriarLogService(Options);
            srvMensagem = SrvFactory?.CriarMensagemService(Options);
            srvPromocao = SrvFactory?.CriarPromocaoService(Options);
        }

        /// <summary>
        /// Compares two item groups property by property, setting a flag per kind of change and
        /// collecting readable lines into one ItemPedidoEditado keyed by the edited item's code.
        /// When incluirNomeProdLog is true (child items), each line is indented and the product
        /// name becomes the first line.
        /// </summary>
        private ComparacaoResult CompararItemGrupo(ItemGrupoModel itemOriginal, ItemGrupoModel itemEditado, bool incluirNomeProdLog)
        {
            var result = new ComparacaoResult();
            var prefixoLogs = "";
            var logPrincipal = new ItemPedidoEditado();

            // With the prefix, a line reads like "  - Alterou a qtd. >>> de 2 para 3".
            if (incluirNomeProdLog)
                prefixoLogs = "  - ";

            logPrincipal.CodigoItem = itemEditado.Item.Codigo;

            // A quantity change is only reported when the original quantity is positive and the
            // original type fails VerificarComboOuTamanhoPersonalizado; for example a change from
            // 0 to 2 is not flagged.
            if (itemOriginal.Item.Quantidade != itemEditado.Item.Quantidade &&
                itemOriginal.Item.Quantidade > 0 &&
                !PedidoItemFuncoes.VerificarComboOuTamanhoPersonalizado(itemOriginal.Item.TipoItem))
            {
                result.AlterouQuantidade = true;
                logPrincipal.LogAlteracoes.Add($"{prefixoLogs}Alterou a qtd. >>> de {itemOriginal.Item.Quantidade} para {itemEditado.Item.Quantidade}");
            }

            // A size change is detected by a different CodigoProdutoDetalhe, but the log line
            // shows the product names.
            if (itemOriginal.Item.CodigoProdutoDetalhe != itemEditado.Item.CodigoProdutoDetalhe)
            {
                result.AlterouCodigoProdutoDetalhe = true;
                logPrincipal.LogAlteracoes.Add(prefixoLogs + "Alterou o tamanho >>> de " + itemOriginal.Item.NomeProduto + " para " + itemEditado.Item.NomeProduto);
            }

            // Complements are matched by CodigoProdutoDetalhe. This pass finds removed ones and
            // changed quantities, and the next pass finds added ones. Example: original {A x1, B
            // x2} and edited {B x3, C x1} give "Removeu A", "Qtd. do compl. B: de 2 para 3" and
            // "Adic. compl. 1x C". With duplicate codes, FirstOrDefault only ever matches the
            // first.
            foreach (var complOrig in itemOriginal.Complementos)
            {
                var compEdit = itemEditado.Complementos.FirstOrDefault(f => f.Content.CodigoProdutoDetalhe == complOrig.Content.CodigoProdutoDetalhe);

                if (compEdit == null)
                {
                    result.AlterouComplementos = true;
                    logPrincipal.LogAlteracoes.Add(string.Format("{0}Removeu o compl. {1}x {2}", prefixoLogs, complOrig.Content.Quantidade, complOrig.Content.NomeProduto));
                }
                else if (complOrig.Content.Quantidade != compEdit.Content.Quantidade)
                {
                    result.AlterouComplementos = true;
                    logPrincipal.LogAlteracoes.Add(string.Format("{0}Qtd. do compl. {1}: de {2} para {3}", prefixoLogs, complOrig.Content.NomeProduto, complOrig.Content.Quantidade, compEdit.Content.Quantidade));
                }
            }

            foreach (var complEdit in itemEditado.Complementos)
            {
                if (itemOriginal.Complementos.FirstOrDefault(f => f.Content.CodigoProdutoDetalhe == complEdit.Content.CodigoProdutoDetalhe) == null)
                {
                    result.AlterouComplementos = true;
                    logPrincipal.LogAlteracoes.Add(string.Format("{0}Adic. compl. {1}x {2}", prefixoLogs, complEdit.Content.Quantidade, complEdit.Content.NomeProduto));
                }
            }

            // Free text is compared as plain strings, and the log records the new text even when
            // it is empty.
            if (itemOriginal.Item.Observacao.Livre != itemEditado.Item.Observacao.Livre)
            {
                result.AlterouObservacao = true;
                logPrincipal.LogAlteracoes.Add(prefixoLogs + "Alterou a obs. para >>> " + itemEditado.Item.Observacao.Livre);
            }

            // Listed observations are matched by Chave in both directions, so a removal and an
            // addition each add their own line.
            foreach (var obs in itemOriginal.Item.Observacao.Lista)
            {
                if (itemEditado.Item.Observacao.Lista.FirstOrDefault(f => f.Chave == obs.Chave) == null)
                {
                    result.AlterouObservacao = true;
                    logPrincipal.LogAlteracoes.Add(prefixoLogs + "Removeu a obs. " + obs.Descricao);
                }
            }

            foreach (var obs in itemEditado.Item.Observacao.Lista)
            {
                if (itemOriginal.Item.Observacao.Lista.FirstOrDefault(f => f.Chave == obs.Chave) == null)
                {
                    result.AlterouObservacao = true;
                    logPrincipal.LogAlteracoes.Add(prefixoLogs + "Adic. obs. " + obs.Descricao);
                }
            }

            // Removal-sheet entries are matched by Chave and count as an observation change; every
            // unmatched entry on either side adds the same generic line, so several differences
            // repeat it.
            foreach (var ficha in itemOriginal.Item.ItensFichaRemocao)
            {
                if (itemEditado.Item.ItensFichaRemocao.FirstOrDefault(f => f.Chave == ficha.Chave) == null)
                {
                    result.AlterouObservacao = true;
                    logPrincipal.LogAlteracoes.Add(prefixoLogs + "Alterou observações da ficha");
                }
            }

            foreach (var ficha in itemEditado.Item.ItensFichaRemocao)
            {
                if (itemOriginal.Item.ItensFichaRemocao.FirstOrDefault(f => f.Chave == ficha.Chave) == null)
                {
                    result.AlterouObservacao = true;
                    logPrincipal.LogAlteracoes.Add(prefixoLogs + "Alterou observações da ficha");
                }
            }

            // The product name header is only inserted when something changed, and a null name
            // becomes an empty line.
            if (result.HouveAlteracao && incluirNomeProdLog)
                logPrincipal.LogAlteracoes.Insert(0, itemEditado.Item.NomeProduto ?? "");

            // An unchanged item adds nothing, so ItensEditados stays empty for it.
            if (result.HouveAlteracao)
                result.ItensEditados.Add(logPrincipal);

            return result;
        }

        /// <summary>
        /// Returns an empty ComparacaoResult when the check on the original fails or no item has it
        /// as origin. Missing structures throw DBKeyNotFoundException, which the catch logs and
        /// returns as a failed response.
        /// </summary>
        public SingleResponse<ComparacaoResult> CompararItemEditado(int codItemOriginal)
        {
            var sucesso = new SingleResponse<ComparacaoResult>(new ComparacaoResult());

            try
            {
                // When this check returns false, nothing is loaded and the default empty
                // comparison is returned.
                if (!Options.Unit.PedidoItem.VerificarImpressaoPrincipalOuFilhos(codItemOriginal))
                    return sucesso;

                var comparacao = new ComparacaoResult();
                var estruturaOriginal = CriarItemEstruturaModelInternal(codItemOriginal, true, false);

                if (estruturaOriginal == null)
                    throw new DBKeyNotFoundException(codItemOriginal);

                // The edited copy is found through its link to the original item; without one
                // there is nothing to compare.
                var itemNovo = Options.Unit.PedidoItem.LocalizarPorItemOrigem(codItemOriginal);

                if (itemNovo == null)
                    return sucesso;

                var estruturaNova = CriarItemEstruturaModelInternal(itemNovo.CODIGO, true, true);

                // This reports the original code even though the structure that is missing belongs
                // to the new item.
                if (estruturaNova == null)
                    throw new DBKeyNotFoundException(codItemOriginal);

                // The main items are compared without the name prefix. The new item's code is
                // stored so the caller can reach the item that replaced the original.
                comparacao = CompararItemGrupo(estruturaOriginal.Principal, estruturaNova.Principal, false);
                comparacao.CodigoNovoItemPosEdicao = estruturaNova.Principal.Item.Codigo;

                // The flag follows the type of the new main item, not the original.
                if (estruturaNova.Principal.Item.TipoItem == PedidoItemTipos.Personalizado ||
                    estruturaNova.Principal.Item.TipoItem == PedidoItemTipos.Fracionado)
                    comparacao.ItemPersonalizadoOuFracionado = true;

                // Original children are matched to edited ones whose CodigoItemOrigem points back
                // to them. An unmatched child gets its own entry marked Removido with a "*
                // Removeu:" line and sets AlterouItemFracionado.
                foreach (var filho in estruturaOriginal.Filhos)
                {
                    var filhoEditado = estruturaNova.Filhos
                        .Where(r => r.Content.Item.CodigoItemOrigem == filho.Content.Item.Codigo)
                        .Select(r => r.Content)
                        .FirstOrDefault();

                    if (filhoEditado == null)
                    {
                        comparacao.AlterouItemFracionado = true;

                        var logRemocao = new ItemPedidoEditado();
                        logRemocao.CodigoItem = filho.Content.Item.Codigo;
                        logRemocao.Removido = true;
                        logRemocao.LogAlteracoes.Add("* Removeu: " + filho.Content.Item.NomeProduto);

                        comparacao.ItensEditados.Add(logRemocao);
                    }
                    else
                    {
                        // Only the quantity, complement and observation flags are copied up; a
                        // child's AlterouCodigoProdutoDetalhe is not, though its log lines still
                        // are.
                        var result = CompararItemGrupo(filho.Content, filhoEditado, true);

                        if (result.AlterouQuantidade)
                            comparacao.AlterouQuantidade = true;

                        if (result.AlterouComplementos)
                            comparacao.AlterouComplementos = true;

                        if (result.AlterouObservacao)
                            comparacao.AlterouObservacao = true;

                        comparacao.ItensEditados.AddRange(result.ItensEditados);
                    }
                }

                // Added children are found by product detail code rather than by origin link. For
                // Excecao children the Sequence must match too: an Excecao child with product 10
                // at sequence 2 counts as added when the original has product 10 only at sequence
                // 1.
                foreach (var filhoEditado in estruturaNova.Filhos)
                {
                    ItemGrupoModel filho = null;

                    if (filhoEditado.Content.Item.TipoItem == PedidoItemTipos.Excecao)
                    {
                        filho = estruturaOriginal.Filhos.Where(r =>
                            r.Sequence == filhoEditado.Sequence &&
                            r.Content.Item.CodigoProdutoDetalhe == filhoEditado.Content.Item.CodigoProdutoDetalhe)
                            .Select(r => r.Content).FirstOrDefault();
                    }
                    else
                    {
                        filho = estruturaOriginal.Filhos.Where(r =>
                            r.Content.Item.CodigoProdutoDetalhe == filhoEditado.Content.Item.CodigoProdutoDetalhe)
                            .Select(r => r.Content).FirstOrDefault();
                    }

                    if (filho == null)
                    {
                        comparacao.AlterouItemFracionado = true;

                        var logInclusao = new ItemPedidoEditado();
                        logInclusao.CodigoItem = filhoEditado.Content.Item.Codigo;
                        logInclusao.LogAlteracoes.Add("* Adic.: " + filhoEditado.Content.Item.NomeProduto);

                        comparacao.ItensEditados.Add(logInclusao);
                    }
                }

                // The response is only replaced once every pass has finished, so an exception
                // midway never returns a partial comparison.
                sucesso = new SingleResponse<ComparacaoResult>(comparacao);

            } catch (Exception ex)
            {
                // Logger may be null, in which case the exception is only returned in the
                // response.
                Logger?.WriteException(ex);
                sucesso = new SingleResponse<ComparacaoResult>(ex);
            }

            return sucesso;
        }

        /// <summary>
        /// Multiplies the quantity by the parent quantity when there is one, rounds it, multiplies
        /// by the unit price (null counts as 0) and truncates the result with TruncarValor. For
        /// example, quantity 0.5 with parent 3 gives 1.5, and a price of 10 gives 15 before
        /// truncation.
        /// </summary>
        private decimal CalcularValorItemInternal(IItemPreco novoItem, CalculoValorItemParam param)
        {
            var quantidade = novoItem.Quantidade;

            // A null QuantidadePai makes the lifted comparison false, so the quantity is left as
            // is.
            if (param.QuantidadePai > 0)
                quantidade *= param.QuantidadePai.Value;

            // Rounds to four places with midpoints away from zero, so 1.23455 becomes 1.2346.
            quantidade = Math.Round(quantidade, 4, MidpointRounding.AwayFromZero);

            var valor = (quantidade * novoItem.ValorUnitario.GetValueOrDefault()).TruncarValor();

            // A zero or negative value becomes 0. It becomes 0.01 only when the quantity is
            // positive and AtribuirMinimo is set, as with a null or zero unit price.
            if (valor <= 0)
            {
                valor = 0;

                if (quantidade > 0 && param.AtribuirMinimo)
                    valor = 0.01m;
            }

            return valor;
        }

        #endregion
    }
}
