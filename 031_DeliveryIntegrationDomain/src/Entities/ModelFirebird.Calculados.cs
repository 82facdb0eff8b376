using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace CALVONO.Consumer.Data.Entities
{
    public partial class PEDIDOS
    {
        /// <summary>
        /// Percentual da taxa de serviço da configuração, informado por quem usa o pedido.
        /// </summary>
        [NotMapped]
        public int TaxaServico { get; set; }

        [NotMapped]
        public bool EstaAberto => DATAFECHAMENTO == null && DATADELETE == null;

        /// <summary>
        /// Itens mais serviço, entrega e acréscimo, menos o desconto.
        /// </summary>
        [NotMapped]
        public decimal ValorFinal => VALORTOTALITENS.GetValueOrDefault() + TOTALSERVICO.GetValueOrDefault() + VALORENTREGA
            + TOTALACRESCIMO.GetValueOrDefault() - TOTALDESCONTO.GetValueOrDefault();

        /// <summary>
        /// Texto do tipo do pedido (as descrições de PedidosTipo): delivery, mesas/comandas ou balcão.
        /// </summary>
        [NotMapped]
        public string Tipo => DELIVERY != null ? "Delivery" : PEDIDOMESAS != null && PEDIDOMESAS.Any() ? "Mesas/Comandas" : "Balcão";

        /// <summary>
        /// Texto da situação do pedido (as descrições de PedidoSituacoes).
        /// </summary>
        [NotMapped]
        public string Status => DATADELETE != null ? "Excluído" : DATAFECHAMENTO == null ? "Em Aberto"
            : CODIGOCONTATOFIADO.HasValue ? "Finalizado - Fiado" : "Finalizado - Pago";
    }

    public partial class PRODUTOS
    {
        [NotMapped]
        public bool PorKgOuLt => ITEMPORKG == "S";

        [NotMapped]
        public bool EstoqueEhControlado => ESTOQUECONTROLADO == "S";

        [NotMapped]
        public decimal? QtdEstoque => ESTOQUEATUAL;

        [NotMapped]
        public decimal? PrecoCusto => PRECOCUSTO;

        /// <summary>
        /// Primeiro detalhe não excluído (o único, num produto sem tamanhos).
        /// </summary>
        public PRODUTODETALHE RetornaProdutoDetalhePrincipal()
        {
            return PRODUTODETALHE.Where(d => d.DATADELETE == null).OrderBy(d => d.CODIGO).FirstOrDefault();
        }

        /// <summary>
        /// Preço do único detalhe; com vários tamanhos não há um preço só (null).
        /// </summary>
        [NotMapped]
        public decimal? PrecoVenda => PRODUTODETALHE.Count(d => d.DATADELETE == null) == 1 ? RetornaProdutoDetalhePrincipal().PRECOVENDA : (decimal?)null;

        [NotMapped]
        public string PrecoVendaTexto => PrecoVenda.HasValue ? PrecoVenda.Value.ToString("C") : "Vários";

        [NotMapped]
        public string CodigoBarra => RetornaProdutoDetalhePrincipal()?.CODIGOBARRA;

        /// <summary>
        /// Sem detalhe à venda (todos excluídos ou pausados).
        /// </summary>
        [NotMapped]
        public bool Indisponivel => !PRODUTODETALHE.Any(d => d.DATADELETE == null && d.DATAPAUSADO == null);

        /// <summary>
        /// Descrição do produto personalizado (pizza, açaí...) dos tamanhos do produto.
        /// </summary>
        [NotMapped]
        public string TipoProdutoPersonalizado => PRODUTODETALHE.Select(d => d.TipoProdutoPersonalizado).FirstOrDefault(t => t != null);

        [NotMapped]
        public string NomeExtendido => TipoProdutoPersonalizado == null ? NOME : $"{TipoProdutoPersonalizado} {NOME}";
    }

    public partial class PRODUTODETALHE
    {
        [NotMapped]
        public string TipoProdutoPersonalizado => PRODUTOTAMANHO?.PRODUTOPERSONALIZADO?.DESCRICAO;

        /// <summary>
        /// Nome do produto com o tamanho.
        /// </summary>
        [NotMapped]
        public string NomeExtendidoTamanho => PRODUTOTAMANHO == null ? PRODUTOS.NOME : $"{PRODUTOS.NOME} {PRODUTOTAMANHO.DESCRICAO}";

        /// <summary>
        /// Nome do produto com o tipo personalizado e o tamanho. O tipo vem do tamanho deste detalhe (o mesmo
        /// nos tamanhos do produto): ler os outros detalhes do produto falha num detalhe lido sem rastreamento.
        /// </summary>
        [NotMapped]
        public string NomeExtendido => PRODUTOTAMANHO == null ? PRODUTOS.NOME : $"{TipoProdutoPersonalizado} {PRODUTOS.NOME} {PRODUTOTAMANHO.DESCRICAO}".TrimStart();

        /// <summary>
        /// Linhas de fichas técnicas que usam este detalhe como insumo.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<PRODUTOFICHA> FICHASDOINSUMO { get; set; }

        /// <summary>
        /// Recalcula o preço de custo das fichas técnicas que usam este detalhe como insumo:
        /// soma de quantidade vezes custo de cada item, o que faltar conta zero.
        /// </summary>
        public void AtualizarPrecoCustoFichasTecnicasDesseInsumo()
        {
            foreach (var ficha in FICHASDOINSUMO.Select(f => f.PRODUTODETALHE).Where(d => d.DATADELETE == null).Distinct())
                ficha.PRECOCUSTO = ficha.ITENSDAFICHA.Sum(f => (f.QUANTIDADE ?? 0) * (f.PRODUTODETALHEITEM.PRECOCUSTO ?? 0));
        }

        /// <summary>
        /// Tem wizard: pergunta não excluída com opção não excluída cujo produto (se houver) não está pausado.
        /// </summary>
        public bool HasWizard() => PRODUTODETALHEWIZARD?.WIZARD.Any(w =>
            !w.PRODUTODETALHEWIZARD.DATADELETE.HasValue
            && !w.DATADELETE.HasValue
            && !w.WIZARDPERGUNTAS.DATADELETE.HasValue
            && w.WIZARDPERGUNTAS.WIZARDOPCOES.Any(x =>
                !x.DATADELETE.HasValue
                && (!x.CODIGOPRODUTODETALHE.HasValue || !x.PRODUTODETALHE.DATAPAUSADO.HasValue))) == true;
    }

    /// <summary>
    /// Códigos de PRODUTOS.CODIGOPRODUTOTIPO, os de ProdutoTipos: produto, combo, produto por tamanho, complemento.
    /// </summary>
    public partial class PRODUTOTIPO
    {
        public const int ITEMNORMAL = 1;
        public const int ITEMFRACIONADO = 4;
        public const int SABOR = 5;
        public const int ADICIONAL = 3;
    }

    public partial class WIZARDPERGUNTAS
    {
        /// <summary>
        /// Tipo da resposta pela primeira opção não excluída: sem opções é texto, opção sem produto é nenhum,
        /// produto tipo 1 ou 5 é produto, tipo 3 é tamanho.
        /// </summary>
        [NotMapped]
        public WizardTiposRespostas TipoResposta
        {
            get
            {
                var item = WIZARDOPCOES.FirstOrDefault(o => o.DATADELETE == null);
                if (item == null)
                    return WizardTiposRespostas.TipoTexto;
                if (item.CODIGOPRODUTODETALHE == null)
                    return WizardTiposRespostas.TipoNenhum;
                var tipo = item.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO;
                return tipo == 1 || tipo == 5 ? WizardTiposRespostas.TipoProduto : tipo == 3 ? WizardTiposRespostas.TipoTamanho : WizardTiposRespostas.TipoTexto;
            }
        }
    }

    public partial class WIZARDOPCOES
    {
        /// <summary>
        /// Observação, ou o nome com tamanho do produto da opção.
        /// </summary>
        [NotMapped]
        public string RespostaDescricao => CODIGOPRODUTODETALHE == null ? OBSERVACAO : PRODUTODETALHE.NomeExtendidoTamanho;

        /// <summary>
        /// Preço da opção com produto: o de venda, "De X por Y" com promoção menor, ou só a promoção.
        /// </summary>
        [NotMapped]
        public string PrecoDescricao => CODIGOPRODUTODETALHE == null ? ""
            : PRECOPROMO == null ? PRODUTODETALHE.PRECOVENDA.ToString("n2")
            : PRECOPROMO < PRODUTODETALHE.PRECOVENDA ? string.Format("De {0:n2} por {1:n2}", PRODUTODETALHE.PRECOVENDA, PRECOPROMO.Value)
            : PRECOPROMO.Value.ToString("n2");

        /// <summary>
        /// Sem produto, a promoção; com produto sem promoção, o preço de venda do produto.
        /// </summary>
        [NotMapped]
        public decimal? PrecoVenda => CODIGOPRODUTODETALHE == null ? PRECOPROMO : PRECOPROMO == null ? PRODUTODETALHE.PRECOVENDA : (decimal?)null;
    }
}
