/*
 * Builds one ItemPedidoValidacaoPromocao per order item row, combining item columns with the
 * promotion columns CODIGOPROMOCAO and TIPO. The columns that may be absent, DATADELETE,
 * CODIGOPROMOCAO and TIPO, go through the OrNull helpers, while the rest use the plain
 * conversions.
 */
using Consumer.ServiceAbstractions.RepositoriesCmd.VendaCmd;
using System.Data;
using CALVONO.Common;

namespace Consumer.Services.Infra.RepositoriesCmd.Mapping
{
    public static class ItemPedidoMap
    {
        public static ItemPedidoValidacaoPromocao MapToItemPedidoValidacaoPromocao(IDataReader reader)
        {
            var info = new ItemPedidoValidacaoPromocao()
            {
                Codigo = Helper.ToInt32(reader["CODIGO"]),
                CodigoProdutoDetalhe = Helper.ToInt32(reader["CODIGOPRODUTODETALHE"]),
                Quantidade = Helper.ToDecimal(reader["QUANTIDADE"]),
                DataExclusao = Helper.ToDateTimeOrNull(reader["DATADELETE"]),
                PorKilo = Helper.ToBooleanSN(reader["ITEMPORKG"]),
                CodigoPromocao = Helper.ToInt32OrNull(reader["CODIGOPROMOCAO"]),
                TipoPromocao = Helper.ToStringOrNull(reader["TIPO"])
            };

            return info;
        }
    }
}
