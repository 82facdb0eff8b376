/*
 * Filters a product list by an active-only flag, a list of product types and one sale platform.
 */
using CALVONO.Common;
using System.Collections.Generic;

namespace Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels
{
    public class PesquisaListaTipoProdutoParam
    {
        public bool SomenteAtivos { get; set; }
        public List<ProdutoTipos> Tipos { get; set; }
        public PlataformaVendaProdutos Plataforma { get; set; }
    }
}
