/*
 * Returns an order item query that joins each item to its product detail and product (for
 * ITEMPORKG) and to any linked promotion with that promotion's TIPO for the item's product detail.
 * The query comes wrapped in a CommandQuery with its table aliases.
 */
using Consumer.Abstractions.Data.Sql;
using CALVONO.Common.Data.Command;
using CALVONO.Common.Data.Command.Sql;
using System.Collections.Generic;

namespace Consumer.Services.Infra.RepositoriesCmd.Queries
{
    public static class ItemPedidoQuery
    {
        #region Itens Pedido

        /// <summary>
        /// The query has no where clause. The left joins keep items without a promotion, with null
        /// CODIGOPROMOCAO and TIPO, and ppd must match on both promotion and product detail. The
        /// alias list names all five tables.
        /// </summary>
        public static CommandQuery CreateSelecaoItemPedidoValidacaoPromocao()
        {
            string sql = @"select
  ip.CODIGO, ip.CODIGOPRODUTODETALHE,
  ip.QUANTIDADE, ip.DATADELETE,
  prod.ITEMPORKG,
  ipp.CODIGOPROMOCAO, ppd.TIPO
from ITENSPEDIDO ip
inner join PRODUTODETALHE pd on pd.CODIGO = ip.CODIGOPRODUTODETALHE
inner join PRODUTOS prod on prod.CODIGO = pd.CODIGOPRODUTO
left join ITEMPEDIDOPROMOCAO ipp on ipp.CODIGOPROITEMPEDIDO = ip.CODIGO
left join PROMOCAOPRODUTODETALHE ppd on
    ppd.CODIGOPROMOCAO = ipp.CODIGOPROMOCAO and
    ppd.CODIGOPRODUTODETALHE = ip.CODIGOPRODUTODETALHE
";

            var result = new CommandQuery();
            result.SqlText = sql;
            result.Aliases = new List<NameAlias>() { new NameAlias("ITENSPEDIDO", "ip"), new NameAlias("ITEMPEDIDOPROMOCAO", "ipp"), new NameAlias("PROMOCAOPRODUTODETALHE", "ppd"), new NameAlias("PRODUTODETALHE", "pd"), new NameAlias("PRODUTOS", "prod") };

            return result;
        }

        #endregion
    }
}
