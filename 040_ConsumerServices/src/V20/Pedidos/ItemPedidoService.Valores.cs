/*
 * Assigns prices, costs and promotions to order items and their structures, each a principal item
 * group with child groups that can carry complements. The public methods clone the input, run a
 * private worker and turn any exception into a response, logging it when a Logger is set.
 * Structure pricing looks up the sale and cost price for each item through srvCalculoPreco, and
 * complements are priced separately. The promotion helpers check guards and then mark the adjusted
 * item with AplicarPromocao. Free-item and campaign rules set the unit value to 0.01.
 */
using System;
using Consumer.Services.All;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions;
using Consumer.Utils.Extensions.Logging;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.CommonObjects.Responses;
using Consumer.Utils.Extensions.Responses;
using Consumer.Services.V20.Pedidos.Extensoes;
using CALVONO.Common.Extensions;
using CALVONO.Common;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Promocoes;
using Consumer.ServiceAbstractions.Services.Produtos.CalculoPrecoModels;
using Consumer.ServiceAbstractions.Services.Promocoes.PromocaoModels;
using Consumer.ServiceAbstractions.Services.Produtos;
using System.Linq;
using Consumer.Common.Misc.Sequences;
using Consumer.ServiceAbstractions.Services.Promocoes.CampanhaModels;
using System.Collections.Generic;

namespace Consumer.Services.V20.Pedidos;

public partial class ItemPedidoService
{
    /// <summary>
    /// Returns a clone whose PrecoCusto always comes from the lookup, while the unit value is
    /// replaced only when it is empty or when param.ManterValorAtual is false. Example:
    /// ValorUnitario 30 with ManterValorAtual true keeps 30 and only updates cost. Child items pass
    /// the principal's detail code as codProdutoDetalhePai; principals pass null.
    /// </summary>
    private ItemModel AtribuirPrecosItemInternal(ItemModel item, int? codProdutoDetalhePai, ValorEstruturaParam param)
    {
        var ajustarValores = false;

        var calculoPreco = srvCalculoPreco.SelecionarPreco(item, codProdutoDetalhePai);
        // A failed price lookup stops the method here, before anything is cloned.
        calculoPreco.ThrowWhenFalse();

        var clone = item.Clone();
        clone.PrecoCusto = calculoPreco.Model.PrecoCusto;

        if (!clone.ValorUnitario.HasValue)
        {
            ajustarValores = true;
        }
        else if (!param.ManterValorAtual)
        {
            ajustarValores = true;
        }

        if (ajustarValores)
        {
            clone.ValorUnitario = calculoPreco.Model.PrecoVenda;

            // The promotional price overrides PrecoVenda only when present, while the promotion
            // code is applied on its own, so an item can be marked with a promotion without a
            // promotional price.
            if (!param.IgnorarPromocao)
            {
                if (calculoPreco.Model.PrecoVendaPromocional.HasValue)
                {
                    clone.ValorUnitario = calculoPreco.Model.PrecoVendaPromocional;
                }

                if (calculoPreco.Model.CodigoPromocao.HasValue)
                {
                    clone.AplicarPromocao(calculoPreco.Model.CodigoPromocao.Value);
                }
            }
        }

        return clone;
    }

    /// <summary>
    /// Works on a clone: only CobraMaior children change, and other children keep their values.
    /// </summary>
    private ItemEstruturaModel AtribuirMaiorPrecoTamanhoInternal(ItemEstruturaModel estrutura)
    {
        var cloneEstrutura = estrutura.Clone();

        // Max over the CobraMaior children is zero when none are of that type; a child with no
        // unit value counts as zero. Example: flavors at 40.00 and 52.00
        // both end up charged 52.00.
        var maiorPreco = cloneEstrutura.Filhos.Where(r => r.Content.Item.TipoItem == PedidoItemTipos.CobraMaior).Select(r => r.Content.Item.ValorUnitario.GetValueOrDefault()).DefaultIfEmpty().Max();

        foreach (var filho in cloneEstrutura.Filhos)
        {
            if (filho.Content.Item.TipoItem == PedidoItemTipos.CobraMaior)
            {
                filho.Content.Item.ValorUnitario = maiorPreco;
            }
        }

        return cloneEstrutura;
    }

    /// <summary>
    /// Principal and children that have no promotion are repriced through
    /// AtribuirPrecosItemInternal. Items that already carry a promotion keep their unit value and
    /// only get a missing cost filled in.
    /// </summary>
    private ItemEstruturaModel AtribuirPrecoEstruturaInternal(ItemEstruturaModel elemento, ValorEstruturaParam param)
    {
        var cloneEstrutura = elemento.Clone();

        // Only Produto and MeioDoisSaboresInicial principals are priced; other principal types
        // keep their item values, but their complements are still priced below.
        if (cloneEstrutura.Principal.Item.TipoItem == PedidoItemTipos.Produto
            || cloneEstrutura.Principal.Item.TipoItem == PedidoItemTipos.MeioDoisSaboresInicial)
        {
            if (!cloneEstrutura.Principal.Item.CodigoPromocao.HasValue)
            {
                // A new group is built so the repriced item replaces the principal, with the
                // complements carried over as a clone.
                var principal = new ItemGrupoModel();

                principal.Item = AtribuirPrecosItemInternal(cloneEstrutura.Principal.Item, null, param);
                principal.Complementos = cloneEstrutura.Principal.Complementos.Clone();

                cloneEstrutura.Principal = principal;
            }
            else
            {
                // A promoted item keeps its promotional unit value; only a zero cost is looked up,
                // and a null result becomes 0.
                if (cloneEstrutura.Principal.Item.PrecoCusto == 0)
                {
                    var calculoPrecoCusto = srvCalculoPreco.SelecionarPrecoCusto(cloneEstrutura.Principal.Item.CodigoProdutoDetalhe);

                    calculoPrecoCusto.ThrowWhenFalse();

                    cloneEstrutura.Principal.Item.PrecoCusto = calculoPrecoCusto.Model ?? 0;
                }
            }
        }

        // Runs after the principal is replaced, so complements see the repriced principal.
        cloneEstrutura.Principal.Complementos = AtribuirPrecoComplementosInternal(cloneEstrutura.Principal, param);

        // A null child list becomes empty, so the loop below runs zero times and the returned
        // structure never has null Filhos.
        cloneEstrutura.Filhos ??= new SequenceList32<ItemGrupoModel>();

        for (int i = 0; i < cloneEstrutura.Filhos.Count; i++)
        {
            var filho = cloneEstrutura.Filhos[i];

            ItemGrupoModel itemPedido;

            if (!filho.Content.Item.CodigoPromocao.HasValue)
            {
                itemPedido = new ItemGrupoModel();

                // The principal's detail code, already repriced above, is passed as the parent so
                // the child price can depend on it.
                itemPedido.Item = AtribuirPrecosItemInternal(filho.Content.Item, cloneEstrutura.Principal.Item.CodigoProdutoDetalhe, param);
            }
            else
            {
                if (filho.Content.Item.PrecoCusto == 0)
                {
                    var calculoPrecoCusto = srvCalculoPreco.SelecionarPrecoCusto(filho.Content.Item.CodigoProdutoDetalhe);

                    calculoPrecoCusto.ThrowWhenFalse();

                    filho.Content.Item.PrecoCusto = calculoPrecoCusto.Model ?? 0;
                }

                // A promoted child keeps its own group object; only its cost may have been filled
                // in above.
                itemPedido = filho.Content;
            }

            // Complements are always computed from the child's current content, so a newly built
            // group also receives them.
            itemPedido.Complementos = AtribuirPrecoComplementosInternal(filho.Content, param);

            cloneEstrutura.Filhos[i].Content = itemPedido;
        }

        return cloneEstrutura;
    }

    /// <summary>
    /// A ResponseException is logged as a response and its response is converted; any other
    /// exception is logged and wrapped in the result.
    /// </summary>
    public SingleResponse<ItemEstruturaModel> AtribuirPrecoEstrutura(ItemEstruturaModel estrutura, ValorEstruturaParam param)
    {
        try
        {
            return new SingleResponse<ItemEstruturaModel>(AtribuirPrecoEstruturaInternal(estrutura, param));
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            return ex.Response.ToSingleResponse<ItemEstruturaModel>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            return new SingleResponse<ItemEstruturaModel>(ex);
        }
    }

    /// <summary>
    /// Works only when the principal is a Tamanho and the order config enables
    /// CobraPizzaMaiorValor. Otherwise the same input instance is returned, not a clone.
    /// </summary>
    public SingleResponse<ItemEstruturaModel> AtribuirMaiorPrecoTamanho(ItemEstruturaModel estrutura)
    {
        try
        {
            ItemEstruturaModel resultado = null;

            if (estrutura.Principal.Item.TipoItem == PedidoItemTipos.Tamanho && ConfiguracaoFlyweight.GetPedidoConfig().CobraPizzaMaiorValor)
            {
                resultado = AtribuirMaiorPrecoTamanhoInternal(estrutura);
            }

            resultado ??= estrutura;

            return new SingleResponse<ItemEstruturaModel>(resultado);
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            return ex.Response.ToSingleResponse<ItemEstruturaModel>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            return new SingleResponse<ItemEstruturaModel>(ex);
        }
    }

    /// <summary>
    /// Works on a clone, adjusts the principal depending on its type, then runs the generic
    /// calculation followed by the summing step in that order.
    /// </summary>
    public SingleResponse<ItemEstruturaModel> CalcularValorEstrutura(ItemEstruturaModel estrutura)
    {
        try
        {
            var resultado = estrutura.Clone();

            // Passed as true, except for a Produto principal whose detail is flagged PorKgOuLt,
            // where false is passed.
            var porKgOuLt = true;

            // Combo or custom-size principals have their quantity of 0 raised to 1, their cost
            // reset to 0 and their unit value cleared before the generic calculation.
            if (PedidoItemFuncoes.VerificarComboOuTamanhoPersonalizado(resultado.Principal.Item.TipoItem))
            {
                if (resultado.Principal.Item.Quantidade == 0)
                {
                    resultado.Principal.Item.Quantidade = 1;
                }

                resultado.Principal.Item.PrecoCusto = 0;
                resultado.Principal.Item.ValorUnitario = null;
            }
            else if (resultado.Principal.Item.TipoItem == PedidoItemTipos.Produto
                && Options.Unit.Produto.SelecionarPorDetalhe(resultado.Principal.Item.CodigoProdutoDetalhe).PorKgOuLt)
            {
                porKgOuLt = false;
            }

            resultado = CalcularEstruturaGenericaInternal<ItemEstruturaModel, ItemGrupoModel, ItemModel>(resultado, porKgOuLt);
            resultado = SomarEstruturaInternal(resultado);

            return new SingleResponse<ItemEstruturaModel>(resultado);
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            return ex.Response.ToSingleResponse<ItemEstruturaModel>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            return new SingleResponse<ItemEstruturaModel>(ex);
        }
    }

    /// <summary>
    /// Returns the list from ListarEstruturaCodigoPrincipalPedidoTotalNulo for the given order, or
    /// an error response on failure.
    /// </summary>
    public ListResponse<int> SelecionarItensPrincipaisTotalNulo(int codPedido)
    {
        try
        {
            return new ListResponse<int>(Options.Unit.PedidoItem.ListarEstruturaCodigoPrincipalPedidoTotalNulo(codPedido));
        }
        catch (ResponseException ex)
        {
            Logger?.WriteResponse(ex.Response);
            return ex.Response.ToListResponse<int>();
        }
        catch (Exception ex)
        {
            Logger?.WriteException(ex);
            return new ListResponse<int>(ex);
        }
    }

    /// <summary>
    /// Returns the input unchanged when the promotion value, quantity or unit value is not
    /// positive, or when the item already has a promotion. It returns null when the computed price
    /// equals the current one, and the caller then falls back to the original item.
    /// </summary>
    private ItemModel AjustarPromocaoDescontoInternal(ItemModel item, PromocaoAtiva promo)
    {
        ItemModel clone = null;

        if (promo.ValorQtdPromocional.GetValueOrDefault() <= 0)
        {
            return item;
        }

        if (item.Quantidade <= 0)
        {
            return item;
        }

        // A null unit value makes this lifted comparison false, so the item goes on and is priced
        // from 0 through GetValueOrDefault.
        if (item.ValorUnitario <= 0)
        {
            return item;
        }

        if (item.CodigoPromocao != null)
        {
            return item;
        }

        var precoBruto = srvCalculoPreco.CalcularPrecoVendaPromo(promo, item.ValorUnitario.GetValueOrDefault());
        precoBruto.ThrowWhenFalse();

        var valorBruto = precoBruto.Model;

        // Example: unit value 50 with a computed price of 45 gives a marked clone at 45; a
        // computed price of 50 leaves clone null.
        if (valorBruto != item.ValorUnitario)
        {
            clone = item.Clone();
            clone.ValorUnitario = valorBruto;
            clone.AplicarPromocao(promo.Codigo);
        }

        return clone;
    }

    /// <summary>
    /// Uses the same guards as the discount variant, but once past them it always returns a marked
    /// clone, even when the computed price equals the current one.
    /// </summary>
    private ItemModel AjustarPromocaoValorInternal(ItemModel item, PromocaoAtiva promo)
    {
        decimal valorBruto;

        if (promo.ValorQtdPromocional.GetValueOrDefault() <= 0)
        {
            return item;
        }

        if (item.Quantidade <= 0)
        {
            return item;
        }

        if (item.ValorUnitario <= 0)
        {
            return item;
        }

        if (item.CodigoPromocao != null)
        {
            return item;
        }

        var precoBruto = srvCalculoPreco.CalcularPrecoVendaPromo(promo, item.ValorUnitario.GetValueOrDefault());
        precoBruto.ThrowWhenFalse();

        valorBruto = precoBruto.Model;

        var itemClone = item.Clone();
        itemClone.ValorUnitario = valorBruto;

        itemClone.AplicarPromocao(promo.Codigo);

        return itemClone;
    }

    /// <summary>
    /// Returns null when a guard fails or when no units qualify. The qualifying count comes from
    /// srvPromocao, using a Soma check that ignores option-answer items.
    /// </summary>
    private AjustePromocaoItemModel AjustarPromocaoItemGratisInternal(int codPedido, PromocaoAtiva promo, ItemGrupoModel item)
    {
        AjustePromocaoItemModel ajuste = null;

        if (promo.ValorQtdPromocional.GetValueOrDefault() <= 0)
        {
            return ajuste;
        }

        if (item.Item.Quantidade <= 0)
        {
            return ajuste;
        }

        if (item.Item.ValorUnitario <= 0)
        {
            return ajuste;
        }

        var parametro = new VerificarPromocaoAplicadaParam()
        {
            Promocao = promo,
            CodigoProdutoDetalhe = item.Item.CodigoProdutoDetalhe,
            Quantidade = item.Item.Quantidade,
            TipoVerificacao = TiposVerificacao.Soma,
            IgnorarItensOpcaoResposta = true
        };

        var qtdPromocaoAplicada = srvPromocao.VerificarQtdPromocao(codPedido, parametro);
        qtdPromocaoAplicada.ThrowWhenFalse();

        var qtdAplicar = qtdPromocaoAplicada.Model;

        if (qtdAplicar <= 0)
        {
            return ajuste;
        }

        ajuste = new AjustePromocaoItemModel();
        var principal = item.Clone();

        // When every unit qualifies, the whole item is set to 0.01 and marked. Otherwise it is
        // split, for example quantity 3 with 1 qualifying leaves the principal at 2 units at its
        // price and adds a promotion group of 1 unit at 0.01.
        if (qtdAplicar == principal.Item.Quantidade)
        {
            principal.Item.ValorUnitario = 0.01m;
            principal.Item.AplicarPromocao(promo.Codigo);
        }
        else
        {
            principal.Item.Quantidade -= qtdAplicar;

            var clone = item.Clone();
            clone.Item.AplicarPromocao(promo.Codigo);
            clone.Item.Quantidade = qtdAplicar;
            clone.Item.ValorUnitario = 0.01m;

            ajuste.Promocoes.Add(clone);
        }

        ajuste.Principal = principal;

        return ajuste;
    }

    /// <summary>
    /// Applies only to CobraMaior fractions and counts each fraction as one unit with a Contagem
    /// check. It returns the input unchanged when the fraction does not qualify.
    /// </summary>
    private ItemGrupoModel AjustarPromocaoItemGratisFracionadoInternal(int codPedido, PromocaoAtiva promo, ItemGrupoModel item)
    {
        if (promo.ValorQtdPromocional.GetValueOrDefault() <= 0)
        {
            return item;
        }

        if (item.Item.TipoItem != PedidoItemTipos.CobraMaior)
        {
            return item;
        }

        var parametro = new VerificarPromocaoAplicadaParam()
        {
            Promocao = promo,
            CodigoProdutoDetalhe = item.Item.CodigoProdutoDetalhe,
            Quantidade = 1,
            TipoVerificacao = TiposVerificacao.Contagem,
            IgnorarItensOpcaoResposta = true
        };

        var qtdPromocaoAplicada = srvPromocao.VerificarQtdPromocao(codPedido, parametro);
        qtdPromocaoAplicada.ThrowWhenFalse();

        if (qtdPromocaoAplicada.Model <= 0)
        {
            return item;
        }

        var principal = item.Clone();
        principal.Item.ValorUnitario = 0.01m;

        principal.Item.AplicarPromocao(promo.Codigo);

        return principal;

    }

    /// <summary>
    /// Aplica a promoção ativa do produto principal. Item grátis pode separar as unidades
    /// promocionais em estruturas próprias, devolvidas depois da principal; null quando o produto
    /// não tem promoção ativa.
    /// </summary>
    private List<ItemEstruturaModel> AjustarPromocaoProdutoInternal(int codPedido, ItemEstruturaModel estrutura)
    {
        // OrigemEnum must have a value, because reading Value on an empty nullable throws
        // InvalidOperationException.
        var promocao = srvPromocao.VerificarPromocaoAtiva(estrutura.Principal.Item.CodigoProdutoDetalhe, estrutura.Principal.Item.OrigemEnum.Value);
        promocao.ThrowWhenFalse();

        var promo = promocao.Model;
        if (promo == null)
        {
            return null;
        }

        var clone = estrutura.Clone();
        // The first entry is always the principal clone, so callers receive at least one structure
        // whenever a promotion exists.
        var lista = new List<ItemEstruturaModel> { clone };

        switch (promo.TipoPromo)
        {
            case TiposPromocao.Desconto:
                // Discount returns null when the price does not change, so the item already on the
                // clone is kept.
                clone.Principal.Item = AjustarPromocaoDescontoInternal(clone.Principal.Item, promo) ?? clone.Principal.Item;
                break;
            case TiposPromocao.Valor:
                clone.Principal.Item = AjustarPromocaoValorInternal(clone.Principal.Item, promo);
                break;
            // Each split-off free group becomes its own structure under the same parent item code
            // as the clone. Promotion types not matched here leave the clone unchanged.
            case TiposPromocao.ItemGratis:
                var ajuste = AjustarPromocaoItemGratisInternal(codPedido, promo, clone.Principal);
                if (ajuste != null)
                {
                    clone.Principal = ajuste.Principal;
                    foreach (var grupo in ajuste.Promocoes)
                    {
                        lista.Add(new ItemEstruturaModel(grupo) { CodigoItemPai = clone.CodigoItemPai });
                    }
                }
                break;
        }

        return lista;
    }

    /// <summary>
    /// Tamanho personalizado: o item grátis vale só quando uma mesma promoção cobre todos os sabores,
    /// e então cada fração é verificada por conta própria; null quando não há essa promoção.
    /// </summary>
    private List<ItemEstruturaModel> AjustarPromocaoProdutoTamahoPersonalizadoInternal(int codPedido, ItemEstruturaModel estrutura)
    {
        // The detail codes of all fractions go into one lookup, so a single promotion has to match
        // the whole set.
        var codigos = estrutura.Filhos.Select(r => r.Content.Item.CodigoProdutoDetalhe).ToList();

        var promocao = srvPromocao.VerificarPromocaoAtivaProdutoFracionado(codigos);
        promocao.ThrowWhenFalse();

        // Promotion types other than ItemGratis are ignored for custom sizes.
        if (promocao.Model == null || promocao.Model.TipoPromo != TiposPromocao.ItemGratis)
        {
            return null;
        }

        var clone = estrutura.Clone();

        for (int i = 0; i < clone.Filhos.Count; i++)
        {
            // Each fraction is checked and priced on its own inside the clone.
            clone.Filhos[i].Content = AjustarPromocaoItemGratisFracionadoInternal(codPedido, promocao.Model, clone.Filhos[i].Content);
        }

        return new List<ItemEstruturaModel> { clone };
    }

    /// <summary>
    /// Item resgatado numa campanha: o nome ganha a marca de resgate e o item sai pelo valor
    /// simbólico de 0,01, como o item grátis. O saldo é conferido ao lançar o resgate.
    /// </summary>
    private ItemEstruturaModel AjustarCampanhaElementoInternal(int codPedido, ItemEstruturaModel elemento)
    {
        var clone = elemento.Clone();
        var item = clone.Principal.Item;

        // The suffix check keeps the campaign mark from being appended twice when the item is
        // adjusted again.
        if (!item.NomeProduto.EndsWith(ConstantesCampanha.Ganhou))
        {
            item.NomeProduto += ConstantesCampanha.Ganhou;
        }
        item.ValorUnitario = 0.01m;

        return clone;
    }
}
