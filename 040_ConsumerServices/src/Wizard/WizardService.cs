/*
 * Turns a set of chosen wizard answers into order item entities ready for insertion, loading the
 * product detail of each answer through Db with its products, sizes and two levels of sheet items.
 * The answer flagged ItemPai becomes the main item, placed first in the returned list. When a
 * parts list is given, the main item becomes a zero-valued type 6 holder and each part is added as
 * a type 7 item pointing back to it. Complement answers become type 2 children stored only in the
 * main item's ITENSPEDIDOFILHOS, while extra-option answers go into the returned list.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Consumer.ServiceAbstractions.Services.Pedidos.WizardModels;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Wizard
{
    public class WizardService : ServiceContext
    {
        public WizardService()
        {

        }

        public List<ITENSPEDIDO> ObterItensParaInsercao(List<WizardRespostaEscolhida> respostasList, int? CodigoColaborador, List<WizardRespostaEscolhida> respostasPartesList = null)
        {
            var itensParaInsercao = new List<ITENSPEDIDO>();

            var itemPrincipal = new ITENSPEDIDO();
            // Only the first ItemPai answer is used; any other flagged answers are ignored here
            // and are also excluded from the extra-option loop below.
            var respostaPaiEncontrada = respostasList.FirstOrDefault(f => f.ItemPai);

            itemPrincipal.CODIGOPRODUTODETALHE = respostaPaiEncontrada.CodigoProdutoDetalhe.Value;
            // SingleOrDefault gives null when no detail with this code is undeleted, leaving
            // PRODUTODETALHE null, and throws if more than one matches.
            var produtoDetalhe = Db.PRODUTODETALHE
                 .Include(p => p.PRODUTOS)
                 .Include(p => p.PRODUTOTAMANHO.PRODUTOPERSONALIZADO)
                 .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOS))
                 .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOTAMANHO.PRODUTOPERSONALIZADO))
                 .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA
                                    .Select(ff => ff.PRODUTODETALHEITEM.PRODUTOS)))
                 .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA
                                    .Select(ff => ff.PRODUTODETALHEITEM.PRODUTOTAMANHO.PRODUTOPERSONALIZADO)))
                 .SingleOrDefault(pd => pd.CODIGO == itemPrincipal.CODIGOPRODUTODETALHE && pd.DATADELETE == null);
            itemPrincipal.QUANTIDADE = respostaPaiEncontrada.Quantidade;
            itemPrincipal.VALORUNITARIO = respostaPaiEncontrada.ValorUnitario;
            itemPrincipal.PRODUTODETALHE = produtoDetalhe;
            itemPrincipal.CODIGOCOLABORADOR = CodigoColaborador;
            // Joins the ObservacaoCupom texts of Preferencia answers with ", ", so "A" and "B"
            // give "A, B" and no preferences give an empty string.
            itemPrincipal.DETALHES = string.Join(", ", respostasList.Where(w => w.TipoResposta == WizardTiposRespostas.Preferencia).Select(s => s.ObservacaoCupom));
            itensParaInsercao.Add(itemPrincipal);

            if (respostasPartesList != null)
            {
                // With parts, the quantity and unit price just copied from the parent answer are
                // overwritten with zero, so the main item carries no value of its own and the type
                // 7 parts hold it.
                itemPrincipal.CODIGOITEMPEDIDOTIPO = 6;
                itemPrincipal.QUANTIDADE = 0;
                itemPrincipal.VALORUNITARIO = 0;

                foreach (var parte in respostasPartesList)
                {
                    // Same eager load as the main item, plus PRODUTOS.PRODUTODETALHE, which brings
                    // the other details of the part's product.
                    var produtoDetalheParte = Db.PRODUTODETALHE
                     .Include(p => p.PRODUTOS)
                     .Include(p => p.PRODUTOTAMANHO.PRODUTOPERSONALIZADO)
                     .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOS))
                     .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOTAMANHO.PRODUTOPERSONALIZADO))
                     .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA
                                        .Select(ff => ff.PRODUTODETALHEITEM.PRODUTOS)))
                     .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA
                                        .Select(ff => ff.PRODUTODETALHEITEM.PRODUTOTAMANHO.PRODUTOPERSONALIZADO)))
                     .Include(p => p.PRODUTOS.PRODUTODETALHE)
                     .SingleOrDefault(pd => pd.CODIGO == parte.CodigoProdutoDetalhe && pd.DATADELETE == null);

                    // Parts go into the flat returned list and also reference the main item
                    // through ITEMPEDIDOPAI; CodigoProdutoDetalhe.Value throws if a part has no
                    // detail code.
                    itensParaInsercao.Add(new ITENSPEDIDO
                    {
                        OpcaoWizardSelecionada = parte.CodigoOpcao,
                        CODIGOPRODUTODETALHE = parte.CodigoProdutoDetalhe.Value,
                        CODIGOITEMPEDIDOTIPO = 7,
                        QUANTIDADE = parte.Quantidade,
                        VALORUNITARIO = parte.ValorUnitario,
                        PRODUTODETALHE = produtoDetalheParte,
                        CODIGOCOLABORADOR = CodigoColaborador,
                        DETALHES = "",
                        ITEMPEDIDOPAI = itemPrincipal,
                        NOMEPRODUTO = parte.Descricao,
                    });
                }
            }

            // ToList materialises the filtered answers before the loop runs any queries.
            foreach (var resp in respostasList.Where(w => w.TipoResposta == WizardTiposRespostas.Complemento).ToList())
            {
                var produtoDetalheRelacionado = Db.PRODUTODETALHE
                 .Include(p => p.PRODUTOS)
                 .Include(p => p.PRODUTOTAMANHO.PRODUTOPERSONALIZADO)
                 .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOS))
                 .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOTAMANHO.PRODUTOPERSONALIZADO))
                 .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA
                                    .Select(ff => ff.PRODUTODETALHEITEM.PRODUTOS)))
                 .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA
                                    .Select(ff => ff.PRODUTODETALHEITEM.PRODUTOTAMANHO.PRODUTOPERSONALIZADO)))
                 .SingleOrDefault(pd => pd.CODIGO == resp.CodigoProdutoDetalhe && pd.DATADELETE == null);
                // Complements are added only to the main item's child collection, not to
                // itensParaInsercao, and are marked type 2.
                itemPrincipal.ITENSPEDIDOFILHOS.Add(new ITENSPEDIDO
                {
                    OpcaoWizardSelecionada = resp.CodigoOpcao,
                    CODIGOPRODUTODETALHE = resp.CodigoProdutoDetalhe.Value,
                    QUANTIDADE = resp.Quantidade,
                    VALORUNITARIO = resp.ValorUnitario,
                    PRODUTODETALHE = produtoDetalheRelacionado,
                    CODIGOCOLABORADOR = CodigoColaborador,
                    DETALHES = "",
                    CODIGOITEMPEDIDOTIPO = 2,
                    ITEMPEDIDOPAI = itemPrincipal,
                });
            }

            // Extra options flagged ItemPai are skipped, since the parent answer is already the
            // main item; CODIGOITEMPEDIDOTIPO is not set here and keeps its default.
            foreach (var resp in respostasList.Where(w => w.TipoResposta == WizardTiposRespostas.OpcaoExtra && w.ItemPai == false).ToList())
            {
                var produtoOpcaoDetalheRelacionado = Db.PRODUTODETALHE
                 .Include(p => p.PRODUTOS)
                 .Include(p => p.PRODUTOTAMANHO.PRODUTOPERSONALIZADO)
                 .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOS))
                 .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.PRODUTOTAMANHO.PRODUTOPERSONALIZADO))
                 .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA
                                    .Select(ff => ff.PRODUTODETALHEITEM.PRODUTOS)))
                 .Include(p => p.ITENSDAFICHA.Select(f => f.PRODUTODETALHEITEM.ITENSDAFICHA
                                    .Select(ff => ff.PRODUTODETALHEITEM.PRODUTOTAMANHO.PRODUTOPERSONALIZADO)))
                 .SingleOrDefault(pd => pd.CODIGO == resp.CodigoProdutoDetalhe && pd.DATADELETE == null);

                var subitem = new ITENSPEDIDO
                {
                    OpcaoWizardSelecionada = resp.CodigoOpcao,
                    CODIGOPRODUTODETALHE = resp.CodigoProdutoDetalhe.Value,
                    QUANTIDADE = resp.Quantidade,
                    VALORUNITARIO = resp.ValorUnitario,
                    PRODUTODETALHE = produtoOpcaoDetalheRelacionado,
                    CODIGOCOLABORADOR = CodigoColaborador,
                    DETALHES = "",
                };

                // Extra options are linked to the main item only when there are no parts; with
                // parts they stay in the list with no parent.
                if (respostasPartesList == null)
                {
                    subitem.ITEMPEDIDOPAI = itemPrincipal;
                }
                itensParaInsercao.Add(subitem);
            }

            // ToList hands back a new list holding the same item objects in insertion order: the
            // main item first, then any parts, then any extra options.
            return itensParaInsercao.ToList();
        }
    }
}
