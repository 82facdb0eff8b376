using System.Data.Entity;
using System.Linq;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using Consumer.CommonObjects;

namespace CALVONO.Consumer.Data.Context
{
    public static class DbSetProdutoExtensions
    {
        /// <summary>
        /// Ordenação das categorias e dos produtos no cardápio ("A" alfabética, senão pela ORDEM).
        /// </summary>
        public static string OrdenacaoCategorias { get; set; }
        public static string OrdenacaoProdutos { get; set; }

        private static bool Alfabetica(string ordenacao)
            => ordenacao == EnumHelper.GetDescription(OpcoesOrdenacaoProduto.Alfabetica);

        private static IQueryable<PRODUTOS> Ordenar(IQueryable<PRODUTOS> produtos)
            => Alfabetica(OrdenacaoProdutos) ? produtos.OrderBy(p => p.NOME) : produtos.OrderBy(p => p.ORDEM).ThenBy(p => p.NOME);

        /// <summary>
        /// Produtos ativos do cardápio digital com algum detalhe à venda nele.
        /// </summary>
        public static IQueryable<PRODUTOS> ListarCardapio(this DbSet<PRODUTOS> produtos)
            => Ordenar(produtos.Where(p => p.DESCONTINUADO != OpcoesSN.Sim && p.CARDAPIODIGITAL == OpcoesSN.Sim
                && p.PRODUTODETALHE.Any(d => d.DATADELETE == null && d.CARDAPIODIGITAL)));

        /// <summary>
        /// Produtos ativos da comanda mobile com algum detalhe à venda nela.
        /// </summary>
        public static IQueryable<PRODUTOS> ListarComanda(this DbSet<PRODUTOS> produtos)
            => Ordenar(produtos.Where(p => p.DESCONTINUADO != OpcoesSN.Sim && p.COMANDAMOBILE == OpcoesSN.Sim
                && p.PRODUTODETALHE.Any(d => d.DATADELETE == null && d.COMANDAMOBILE)));

        /// <summary>
        /// Produtos ativos que emitem nota (UTILIZANFCE).
        /// </summary>
        public static IQueryable<PRODUTOS> ListarFiscal(this DbSet<PRODUTOS> produtos)
            => produtos.Where(p => p.DESCONTINUADO != OpcoesSN.Sim && p.UTILIZANFCE == 1);

        /// <summary>
        /// Filtra pelo código (texto numérico) ou pelo nome; com nome estendido também pela
        /// descrição.
        /// </summary>
        public static IQueryable<PRODUTOS> ListarPorNomeOuCodigo(this IQueryable<PRODUTOS> produtos, string pesquisa, bool nomeExtendido)
        {
            if (string.IsNullOrWhiteSpace(pesquisa))
                return produtos;

            if (int.TryParse(pesquisa, out int codigo))
                return produtos.Where(p => p.CODIGO == codigo);

            var texto = pesquisa.ToUpper();
            return nomeExtendido
                ? produtos.Where(p => p.NOME.ToUpper().Contains(texto) || p.DESCRICAO.ToUpper().Contains(texto))
                : produtos.Where(p => p.NOME.ToUpper().Contains(texto));
        }

        /// <summary>
        /// Categorias (ETIQUETAS) do tipo com produtos no cardápio digital.
        /// </summary>
        public static IQueryable<ETIQUETAS> ListarCardapioComProdutos(this DbSet<ETIQUETAS> etiquetas, string tipo)
        {
            var query = etiquetas.Where(e => e.DATADELETE == null && e.TIPO == tipo
                && e.PRODUTOS.Any(p => p.DESCONTINUADO != OpcoesSN.Sim && p.CARDAPIODIGITAL == OpcoesSN.Sim));
            return Alfabetica(OrdenacaoCategorias) ? query.OrderBy(e => e.DESCRICAO) : query.OrderBy(e => e.ORDEM).ThenBy(e => e.DESCRICAO);
        }

        public static IQueryable<OBSERVACOES> ListarPorEtiquetas(this DbSet<OBSERVACOES> observacoes, params int[] codEtiquetas)
            => observacoes.Where(o => o.ETIQUETAS.Any(e => codEtiquetas.Contains(e.CODIGO))).OrderBy(o => o.DESCRICAO);

        /// <summary>
        /// Detalhes à venda do produto personalizado que podem compor um meio a meio, fora o próprio
        /// produto; a plataforma restringe aos detalhes vendidos nela.
        /// </summary>
        public static IQueryable<PRODUTODETALHE> ListarProdutosDetalhePossiveisMeioMeioParaVenda(this DbSet<PRODUTODETALHE> detalhes, int codProdutoPersonalizado, int codProduto, PlataformaVendaProdutos plataforma = PlataformaVendaProdutos.QualquerUma)
            => ParaVenda(detalhes, plataforma)
                .Where(d => d.PRODUTOTAMANHO.CODIGOPRODUTOPERSONALIZADO == codProdutoPersonalizado && d.CODIGOPRODUTO != codProduto)
                .OrderBy(d => d.PRODUTOS.NOME);

        public static IQueryable<PRODUTODETALHE> ListarTodosParaVendaPorTipo(this DbSet<PRODUTODETALHE> detalhes, PlataformaVendaProdutos plataforma, int codProdutoTipo)
            => ParaVenda(detalhes, plataforma).Where(d => d.PRODUTOS.CODIGOPRODUTOTIPO == codProdutoTipo);

        private static IQueryable<PRODUTODETALHE> ParaVenda(IQueryable<PRODUTODETALHE> detalhes, PlataformaVendaProdutos plataforma)
        {
            detalhes = detalhes.Where(d => d.DATADELETE == null && d.DATAPAUSADO == null && d.PRODUTOS.DESCONTINUADO != OpcoesSN.Sim);
            switch (plataforma)
            {
                case PlataformaVendaProdutos.DesktopPdv: return detalhes.Where(d => d.DESKTOP);
                case PlataformaVendaProdutos.ComandaMobile: return detalhes.Where(d => d.COMANDAMOBILE);
                case PlataformaVendaProdutos.CardapioDigital: return detalhes.Where(d => d.CARDAPIODIGITAL);
                default: return detalhes;
            }
        }
    }
}
