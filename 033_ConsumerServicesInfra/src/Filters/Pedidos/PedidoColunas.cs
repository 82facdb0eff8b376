/*
 * Describes the order fields that filters can use, giving each a table name, a column name and a
 * data type, drawn from the Pedidos, Delivery and PedidoGrupoEntrega tables. Each property is
 * expression-bodied, so every read builds a new FilterColumn, and two reads of the same property
 * return distinct objects.
 */
using Consumer.Abstractions.Data;
using Consumer.Common.Filters;

namespace Consumer.Services.Infra.Filters.Pedidos;

/// <summary>
/// Colunas para filtragem de pedidos
/// </summary>
public static class PedidoColunas
{
    /// <summary>
    /// The properties from here through CodigoOrigem point at the Pedidos table. Codes and numbers
    /// there are typed Long, and timestamps are typed DateTime.
    /// </summary>
    public static ITableColumn Codigo => new FilterColumn("Pedidos", "Codigo", ColumnDataTypes.Long);
    /// <summary>
    /// The property name differs from the column name here: CodigoPersonalizado filters on the
    /// Senha column of Pedidos, typed as Long.
    /// </summary>
    public static ITableColumn CodigoPersonalizado => new FilterColumn("Pedidos", "Senha", ColumnDataTypes.Long);
    public static ITableColumn CodigoColaborador => new FilterColumn("Pedidos", "CodigoColaborador", ColumnDataTypes.Long);
    /// <summary>
    /// Entregador targets the same CodigoColaborador column as the property above, so filtering by
    /// either name reads the same data.
    /// </summary>
    public static ITableColumn Entregador => new FilterColumn("Pedidos", "CodigoColaborador", ColumnDataTypes.Long);
    public static ITableColumn Numero => new FilterColumn("Pedidos", "Numero", ColumnDataTypes.Long);
    public static ITableColumn AbertoEm => new FilterColumn("Pedidos", "DataAbertura", ColumnDataTypes.DateTime);
    public static ITableColumn FechadoEm => new FilterColumn("Pedidos", "DataFechamento", ColumnDataTypes.DateTime);
    public static ITableColumn ExcluidoEm => new FilterColumn("Pedidos", "DataDelete", ColumnDataTypes.DateTime);
    public static ITableColumn CodigoOrigem => new FilterColumn("Pedidos", "CodigoPedidoOrigem", ColumnDataTypes.Long);

    /// <summary>
    /// The properties from here through CodigoTipoEntrega come from the Delivery table. Status,
    /// name and address fields are typed String.
    /// </summary>
    public static ITableColumn Status => new FilterColumn("Delivery", "Status", ColumnDataTypes.String);
    public static ITableColumn NomeCliente => new FilterColumn("Delivery", "Nome", ColumnDataTypes.String);
    public static ITableColumn Logradouro => new FilterColumn("Delivery", "Endereco", ColumnDataTypes.String);
    public static ITableColumn Bairro => new FilterColumn("Delivery", "Bairro", ColumnDataTypes.String);
    public static ITableColumn PreparoPrevistoEm => new FilterColumn("Delivery", "PreparoPrevistoEm", ColumnDataTypes.DateTime);
    public static ITableColumn PreparoIniciadoEm => new FilterColumn("Delivery", "PreparoIniciadoEm", ColumnDataTypes.DateTime);
    public static ITableColumn SaiuEntregaEm => new FilterColumn("Delivery", "SaiuEntregaEm", ColumnDataTypes.DateTime);
    public static ITableColumn EntregaPrevistaEm => new FilterColumn("Delivery", "EntregaPrevistaEm", ColumnDataTypes.DateTime);
    public static ITableColumn EntregueEm => new FilterColumn("Delivery", "EntregueEm", ColumnDataTypes.DateTime);
    public static ITableColumn RetiradaPrevistaEm => new FilterColumn("Delivery", "RetiradaPrevistaEm", ColumnDataTypes.DateTime);
    public static ITableColumn RetiradoEm => new FilterColumn("Delivery", "RetiradoEm", ColumnDataTypes.DateTime);
    public static ITableColumn ProntoParaRetiradaEm => new FilterColumn("Delivery", "ProntoParaRetiradaEm", ColumnDataTypes.DateTime);
    public static ITableColumn CodigoTipoEntrega => new FilterColumn("Delivery", "CodigoTipoEntrega", ColumnDataTypes.Long);
    /// <summary>
    /// This is the only column taken from the PedidoGrupoEntrega table.
    /// </summary>
    public static ITableColumn CodigoGrupoEntrega => new FilterColumn("PedidoGrupoEntrega", "CodigoGrupoEntrega", ColumnDataTypes.Long);
}
