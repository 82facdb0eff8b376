/*
 * Exposes the ItensPedido table columns that filters can target, each as a column descriptor
 * giving table name, column name and data type.
 */
using Consumer.Abstractions.Data;
using Consumer.Common.Filters;

namespace Consumer.Services.Infra.Filters.PedidoItens
{
    public class PedidoItemColunas
    {
        /// <summary>
        /// Each getter builds a new FilterColumn on every access instead of returning a shared
        /// instance.
        /// </summary>
        public static ITableColumn Codigo
        {
            get
            {
                return new FilterColumn("ItensPedido", "Codigo", ColumnDataTypes.Int);
            }
        }

        public static ITableColumn CodigoPedido
        {
            get
            {
                return new FilterColumn("ItensPedido", "CodigoPedido", ColumnDataTypes.Int);
            }
        }
        public static ITableColumn ExcluidoEm
        {
            get
            {
                // The property name and the column name differ here: ExcluidoEm points at the
                // DataDelete column.
                return new FilterColumn("ItensPedido", "DataDelete", ColumnDataTypes.DateTime);
            }
        }
    }
}
