using Consumer.ServiceAbstractions.RepositoriesCmd.VendaCmd;
using System.Data;
using static CALVONO.Common.Helper;

namespace Consumer.Services.Infra.RepositoriesCmd.Mapping
{
    public static class ItemPedidoMap
    {
        /// <summary>
        /// Nullable columns (DATADELETE, CODIGOPROMOCAO, TIPO) use the OrNull helpers, so items
        /// without a promotion or deletion date still map. ITEMPORKG is read as an S/N flag.
        /// </summary>
        public static ItemPedidoValidacaoPromocao MapToItemPedidoValidacaoPromocao(IDataReader reader)
        {
            var info = new ItemPedidoValidacaoPromocao()
            {
                Codigo = ToInt32(reader["CODIGO"]),
                CodigoProdutoDetalhe = ToInt32(reader["CODIGOPRODUTODETALHE"]),
                Quantidade = ToDecimal(reader["QUANTIDADE"]),
                DataExclusao = ToDateTimeOrNull(reader["DATADELETE"]),
                PorKilo = ToBooleanSN(reader["ITEMPORKG"]),
                CodigoPromocao = ToInt32OrNull(reader["CODIGOPROMOCAO"]),
                TipoPromocao = ToStringOrNull(reader["TIPO"])
            };

            return info;
        }
    }
}
