/*
 * Checks how filters and sort options become Firebird SQL. A select parameter with paging, two
 * filters and a descending order becomes predicates, command text and parameter values.
 * Collection, null-valued and is-null filters become in-lists and null tests. Columns name the
 * PEDIDOS table, which the query aliases as p, so conditions come out as p.COLUMN.
 */
using CALVONO.Common.Data;
using CALVONO.Common.Data.Command;
using CALVONO.Common.Data.Command.Patterns.V2.Repositories;
using CALVONO.Common.Data.Command.Sql;
using CALVONO.Common.Data.Command.Sql.Extensions;
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.Filters;
using Consumer.Common.Filters.Values;
using System.Linq;
using Xunit;

namespace Consumer.Tests.CommonDataCommand
{
    public class SelectCommandTests
    {
        private static TableColumn Col(string name) => new TableColumn { TableName = "PEDIDOS", ColumnName = name };

        private static CommandQuery Query()
        {
            var query = new CommandQuery { SqlText = "select * from PEDIDOS p" };
            query.Aliases.Add(new NameAlias("PEDIDOS", "p"));
            return query;
        }

        [Fact]
        public void SelectParamBuildsFirebirdPagedCommandWithAliasedFiltersAndOrder()
        {
            // Built the way the SQL repositories do it (033 CmdRepositoryModel.ExecutarSelectInterno).
            var param = new CmdSelectParam { Take = 10, Skip = 20 };
            param.Filters.Add(new Int32FilterItem(Col("CODIGO"), FilterOperators.EqualsTo, 5));
            param.Filters.Add(new StringFilterItem(Col("NOME"), FilterOperators.Contains, "ana"));
            param.Orders.Add(new CmdSortOption(Col("CODIGO"), SortDirections.Desc));
            var query = Query();

            // Parameter names take the column and the filter's position, so CODIGO becomes
            // @CODIGO0 and NOME becomes @NOME1.
            var predicates = param.Filters.CreatePredicates(query.Aliases, null);
            var sql = query.CreateCommand(predicates.CreateFilterList(), SelectHelper.CreateOrderList(query.Aliases, param.Orders), param);
            var parameters = predicates.CreateParameters();

            // Take 10 and Skip 20 become Firebird's first 10 skip 20, right after select.
            Assert.StartsWith("select first 10 skip 20 ", sql);
            Assert.Contains("where", sql);
            Assert.Contains("p.CODIGO = @CODIGO0", sql);
            Assert.Contains("p.NOME like @NOME1", sql);
            Assert.Contains("order by", sql);
            Assert.Contains("p.CODIGO desc", sql);
            // The Contains operator wraps the value in % wildcards, so ana is sent as %ana%.
            Assert.Equal(new object[] { 5, "%ana%" }, parameters.Select(p => p.Value).ToArray());
        }

        [Fact]
        public void CollectionsBecomeInListsAndNullsBecomeNullTests()
        {
            var query = Query();
            var filters = new System.Collections.Generic.List<IFilterItem>
            {
                new Int32CollectionFilterItem { Column = Col("STATUS"), Values = new System.Collections.Generic.List<int> { 1, 2 } },
                new StringCollectionFilterItem { Column = Col("MESA"), Operator = FilterOperators.Distinct, Values = new System.Collections.Generic.List<string> { null } },
                new DateTimeFilterItem(Col("DATADELETE"), FilterOperators.IsNull, null)
            };

            var cmd = filters.CreateSqlCondition(query.Aliases, false);

            // Each value of a collection filter gets its own parameter, named by filter index and
            // then value index. STATUS is filter 0, so its values give @STATUS00 and @STATUS01.
            Assert.Contains("p.STATUS in ( @STATUS00, @STATUS01) ", cmd.SqlText);
            // A Distinct filter whose only value is null becomes is not null, and IsNull becomes
            // is null. Neither adds a parameter.
            Assert.Contains("p.MESA is not null", cmd.SqlText);
            Assert.Contains("p.DATADELETE is null", cmd.SqlText);
            Assert.Equal(new[] { "@STATUS00", "@STATUS01" }, cmd.Parameters.Select(p => p.Name).ToArray());
        }
    }
}
