// Stand-in for the unavailable Entity Framework 6 provider for Firebird: turns EF command trees into Firebird 3 SQL.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;

namespace EntityFramework.Firebird
{
    internal sealed class FbSqlGenerator
    {
        /// <summary>A value in scope: one SQL expression (leaf) or a row of named parts (entity, join row).</summary>
        sealed class Node
        {
            public string Sql;
            public List<KeyValuePair<string, Node>> Fields;
            public Node(string sql) { Sql = sql; }
            public Node(List<KeyValuePair<string, Node>> fields) { Fields = fields; }
            public Node Get(string name) => Fields.First(f => f.Key == name).Value;
            public IEnumerable<string> Leaves() => Fields == null ? new[] { Sql } : Fields.SelectMany(f => f.Value.Leaves());
            public Node Map(Func<string, string> f) =>
                Fields == null ? new Node(f(Sql)) : new Node(Fields.Select(x => new KeyValuePair<string, Node>(x.Key, x.Value.Map(f))).ToList());
        }

        /// <summary>A query being built: FROM with the element map, then the clauses; Select set once projected.</summary>
        sealed class Q
        {
            public string From, Where, OrderBy, GroupBy, First, Skip;
            public bool Distinct, Joined;
            public Node Map;
            public List<string> Select;
            public Node OutMap;
            public bool Projected => Select != null || Distinct || GroupBy != null;
            public bool Simple => !Projected && Where == null && OrderBy == null && First == null && Skip == null;
        }

        readonly List<KeyValuePair<string, Node>> scope = new List<KeyValuePair<string, Node>>();
        int aliasCount;
        bool dml;
        internal readonly List<Tuple<string, TypeUsage, object>> Parameters = new List<Tuple<string, TypeUsage, object>>();

        internal string Generate(DbCommandTree tree)
        {
            switch (tree)
            {
                case DbQueryCommandTree q: return Sql(R(q.Query));
                case DbInsertCommandTree i:
                    {
                        dml = true;
                        var sb = new StringBuilder("INSERT INTO ").Append(Table(i.Target));
                        if (i.SetClauses.Count == 0) sb.Append(" DEFAULT VALUES");
                        else sb.Append(" (").Append(string.Join(", ", i.SetClauses.Cast<DbSetClause>().Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name))))
                               .Append(") VALUES (").Append(string.Join(", ", i.SetClauses.Cast<DbSetClause>().Select(c => E(c.Value)))).Append(")");
                        return sb.Append(Returning(i.Returning)).ToString();
                    }
                case DbUpdateCommandTree u:
                    {
                        dml = true;
                        Push(u.Target.VariableName, ColumnsOf(u.Target));
                        var sets = u.SetClauses.Cast<DbSetClause>().Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name) + " = " + E(c.Value)).ToList();
                        if (sets.Count == 0)
                        {
                            var key = Quote(((DbScanExpression)u.Target.Expression).Target.ElementType.KeyMembers[0].Name);
                            sets.Add(key + " = " + key);
                        }
                        var update = "UPDATE " + Table(u.Target) + " SET " + string.Join(", ", sets) + " WHERE " + E(u.Predicate);
                        if (u.Returning == null) return update;
                        // UPDATE .. RETURNING answers a row of NULLs when no row matched; the block answers no row, as EF expects.
                        var outputs = ((DbNewInstanceExpression)u.Returning).Arguments.Cast<DbPropertyExpression>().ToList();
                        var inputs = string.Join(", ", Parameters.Select(p => p.Item1 + " " + StoreType(p.Item2) + " = @" + p.Item1));
                        return "EXECUTE BLOCK " + (inputs.Length == 0 ? "" : "(" + inputs + ") ") + "RETURNS ("
                            + string.Join(", ", outputs.Select(o => Quote(o.Property.Name) + " " + StoreType(o.Property.TypeUsage))) + ") AS BEGIN " + update.Replace("@p", ":p") + " RETURNING " + string.Join(", ", outputs.Select(o => Quote(o.Property.Name)))
                            + " INTO " + string.Join(", ", outputs.Select(o => ":" + Quote(o.Property.Name))) + "; IF (ROW_COUNT > 0) THEN SUSPEND; END";
                    }
                case DbDeleteCommandTree d:
                    dml = true;
                    Push(d.Target.VariableName, ColumnsOf(d.Target));
                    return "DELETE FROM " + Table(d.Target) + " WHERE " + E(d.Predicate);
                default: throw new NotSupportedException("Firebird stand-in provider: " + tree.GetType().Name);
            }
        }

        string Returning(DbExpression returning) => returning == null ? ""
            : " RETURNING " + string.Join(", ", ((DbNewInstanceExpression)returning).Arguments.Select(a => Quote(((DbPropertyExpression)a).Property.Name)));

        static string Quote(string name) => "\"" + name.ToUpperInvariant().Replace("\"", "\"\"") + "\"";

        static string Table(DbExpressionBinding target) => TableName(((DbScanExpression)target.Expression).Target);

        /// <summary>Table of an entity set; the schema part (as in "Firebird.X" or dbo) is dropped: Firebird has no schemas.</summary>
        static string TableName(EntitySetBase set)
        {
            var table = set.MetadataProperties.TryGetValue("Table", false, out var t) && t.Value is string s && s.Length > 0 ? s : set.Name;
            return Quote(table);
        }

        static Node ColumnsOf(DbExpressionBinding target) =>
            new Node(((DbScanExpression)target.Expression).Target.ElementType.Members.OfType<EdmProperty>()
                .Select(p => new KeyValuePair<string, Node>(p.Name, new Node(Quote(p.Name)))).ToList());

        string NewAlias() => "\"T" + (++aliasCount) + "\"";

        void Push(string name, Node node) => scope.Add(new KeyValuePair<string, Node>(name, node));
        void Pop(int n = 1) => scope.RemoveRange(scope.Count - n, n);

        #region Queries

        Q R(DbExpression e)
        {
            switch (e)
            {
                case DbScanExpression s:
                    {
                        var alias = NewAlias();
                        return new Q
                        {
                            From = TableName(s.Target) + " " + alias,
                            Map = new Node(s.Target.ElementType.Members.OfType<EdmProperty>().Select(p => new KeyValuePair<string, Node>(p.Name, new Node(alias + "." + Quote(p.Name)))).ToList())
                        };
                    }
                case DbFilterExpression f:
                    {
                        var q = R(f.Input.Expression);
                        if (q.Projected || q.First != null || q.Skip != null) q = Wrap(q);
                        Push(f.Input.VariableName, q.Map);
                        var w = E(f.Predicate);
                        Pop();
                        q.Where = q.Where == null ? w : "(" + q.Where + ") AND (" + w + ")";
                        return q;
                    }
                case DbProjectExpression p:
                    {
                        var q = R(p.Input.Expression);
                        if (q.Projected) q = Wrap(q);
                        Push(p.Input.VariableName, q.Map);
                        SetSelect(q, N(p.Projection));
                        Pop();
                        return q;
                    }
                case DbSortExpression s:
                    {
                        var q = R(s.Input.Expression);
                        if (q.Projected || q.First != null || q.Skip != null) q = Wrap(q);
                        Push(s.Input.VariableName, q.Map);
                        q.OrderBy = OrderBy(s.SortOrder);
                        Pop();
                        return q;
                    }
                case DbSkipExpression k:
                    {
                        var q = R(k.Input.Expression);
                        if (q.Projected || q.First != null || q.Skip != null) q = Wrap(q);
                        Push(k.Input.VariableName, q.Map);
                        q.OrderBy = OrderBy(k.SortOrder);
                        Pop();
                        q.Skip = E(k.Count);
                        return q;
                    }
                case DbLimitExpression l:
                    {
                        var q = R(l.Argument);
                        if (q.First != null) q = Wrap(q);
                        q.First = E(l.Limit);
                        return q;
                    }
                case DbDistinctExpression d:
                    {
                        var q = R(d.Argument);
                        if (q.First != null || q.Skip != null || q.Distinct || q.GroupBy != null) q = Wrap(q);
                        Finish(q);
                        q.Distinct = true;
                        q.OrderBy = null;
                        return q;
                    }
                case DbGroupByExpression g: return GroupBy(g);
                case DbJoinExpression j:
                    {
                        var left = R(j.Left.Expression);
                        if (!left.Simple) left = Wrap(left);
                        var right = R(j.Right.Expression);
                        if (!right.Simple || right.Joined) right = Wrap(right);
                        Push(j.Left.VariableName, left.Map);
                        Push(j.Right.VariableName, right.Map);
                        var on = E(j.JoinCondition);
                        Pop(2);
                        var kind = j.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN " : j.ExpressionKind == DbExpressionKind.LeftOuterJoin ? " LEFT OUTER JOIN " : " FULL OUTER JOIN ";
                        return new Q { From = left.From + kind + right.From + " ON " + on, Joined = true, Map = Row(j.Left.VariableName, left.Map, j.Right.VariableName, right.Map) };
                    }
                case DbCrossJoinExpression c:
                    {
                        var parts = c.Inputs.Select(i => { var q = R(i.Expression); return q.Simple && !q.Joined ? q : Wrap(q); }).ToList();
                        return new Q
                        {
                            From = string.Join(" CROSS JOIN ", parts.Select(p => p.From)),
                            Joined = true,
                            Map = new Node(c.Inputs.Select((i, n) => new KeyValuePair<string, Node>(i.VariableName, parts[n].Map)).ToList())
                        };
                    }
                case DbApplyExpression a: return Apply(a);
                case DbUnionAllExpression u:
                    {
                        string Branch(DbExpression b)
                        {
                            var q = R(b);
                            if (q.OrderBy != null || q.First != null || q.Skip != null) q = Wrap(q);
                            return Sql(q);
                        }
                        var left = R(u.Left);
                        if (left.OrderBy != null || left.First != null || left.Skip != null) left = Wrap(left);
                        var sql = Sql(left) + " UNION ALL " + Branch(u.Right);
                        var alias = NewAlias();
                        return new Q { From = "(" + sql + ") " + alias, Map = left.OutMap.Map(c => alias + "." + c) };
                    }
                case DbNewInstanceExpression n when n.ResultType.EdmType is CollectionType:
                    {
                        if (n.Arguments.Count == 0) throw new NotSupportedException("Firebird stand-in provider: empty collection");
                        Q first = null;
                        var sql = string.Join(" UNION ALL ", n.Arguments.Select(a =>
                        {
                            var q = new Q { From = "RDB$DATABASE" };
                            SetSelect(q, N(a));
                            first = first ?? q;
                            return Sql(q);
                        }));
                        var alias = NewAlias();
                        return new Q { From = "(" + sql + ") " + alias, Map = first.OutMap.Map(c => alias + "." + c) };
                    }
                default: throw new NotSupportedException("Firebird stand-in provider: query shape " + e.ExpressionKind);
            }
        }

        static Node Row(string a, Node an, string b, Node bn) =>
            new Node(new List<KeyValuePair<string, Node>> { new KeyValuePair<string, Node>(a, an), new KeyValuePair<string, Node>(b, bn) });

        string OrderBy(IEnumerable<DbSortClause> keys) =>
            string.Join(", ", keys.Select(k => E(k.Expression) + (string.IsNullOrEmpty(k.Collation) ? "" : " COLLATE " + k.Collation) + (k.Ascending ? "" : " DESC")));

        void SetSelect(Q q, Node node)
        {
            var n = 0;
            q.Select = node.Leaves().Select(l => l + " AS \"C" + (++n) + "\"").ToList();
            n = 0;
            q.OutMap = node.Map(l => "\"C" + (++n) + "\"");
        }

        void Finish(Q q)
        {
            if (q.Select == null) SetSelect(q, q.Map);
        }

        string Sql(Q q)
        {
            Finish(q);
            var sb = new StringBuilder("SELECT ");
            if (q.First != null) sb.Append("FIRST (").Append(q.First).Append(") ");
            if (q.Skip != null) sb.Append("SKIP (").Append(q.Skip).Append(") ");
            if (q.Distinct) sb.Append("DISTINCT ");
            sb.Append(string.Join(", ", q.Select)).Append(" FROM ").Append(q.From);
            if (q.Where != null) sb.Append(" WHERE ").Append(q.Where);
            if (q.GroupBy != null) sb.Append(" GROUP BY ").Append(q.GroupBy);
            if (q.OrderBy != null) sb.Append(" ORDER BY ").Append(q.OrderBy);
            return sb.ToString();
        }

        Q Wrap(Q q)
        {
            var sql = Sql(q);
            var alias = NewAlias();
            return new Q { From = "(" + sql + ") " + alias, Map = q.OutMap.Map(c => alias + "." + c) };
        }

        Q GroupBy(DbGroupByExpression g)
        {
            var inner = R(g.Input.Expression);
            if (inner.Projected) inner = Wrap(inner);
            Push(g.Input.VariableName, inner.Map);
            Push(g.Input.GroupVariableName, inner.Map);
            var cols = new List<string>();
            foreach (var k in g.Keys) cols.Add(E(k) + " AS \"K" + cols.Count + "\"");
            var aggregates = g.Aggregates.Cast<DbFunctionAggregate>().ToList();
            var args = aggregates.Select(a => a.Arguments.Select(x => { cols.Add(E(x) + " AS \"K" + cols.Count + "\""); return cols.Count - 1; }).ToList()).ToList();
            Pop(2);
            if (cols.Count == 0) cols.Add("1 AS \"K0\"");
            inner.Select = cols;
            inner.OutMap = new Node("");
            var alias = NewAlias();
            string Col(int i) => alias + ".\"K" + i + "\"";
            var items = g.Keys.Select((k, i) => Col(i)).ToList();
            items.AddRange(aggregates.Select((a, i) => Aggregate(a, args[i].Select(Col).ToList())));
            var props = ((RowType)((CollectionType)g.ResultType.EdmType).TypeUsage.EdmType).Properties;
            var q = new Q
            {
                From = "(" + Sql(inner) + ") " + alias,
                GroupBy = g.Keys.Count == 0 ? null : string.Join(", ", g.Keys.Select((k, i) => Col(i))),
                Select = items.Select((s, i) => s + " AS \"C" + (i + 1) + "\"").ToList(),
                OutMap = new Node(props.Select((p, i) => new KeyValuePair<string, Node>(p.Name, new Node("\"C" + (i + 1) + "\""))).ToList())
            };
            return q;
        }

        string Aggregate(DbFunctionAggregate a, List<string> args)
        {
            var name = a.Function.Name.ToUpperInvariant();
            var arg = (a.Distinct ? "DISTINCT " : "") + (args.Count == 0 ? "*" : string.Join(", ", args));
            switch (name)
            {
                case "COUNT": return "CAST(COUNT(" + arg + ") AS INTEGER)";
                case "BIGCOUNT": return "COUNT(" + arg + ")";
                case "SUM":
                case "AVG":
                    return IntCast(name + "(" + arg + ")", a.ResultType);
                default: return name + "(" + arg + ")";
            }
        }

        /// <summary>APPLY (no LATERAL in Firebird 3): a right side of at most one row becomes one correlated subquery per column.</summary>
        Q Apply(DbApplyExpression a)
        {
            var left = R(a.Input.Expression);
            if (left.Projected || left.First != null || left.Skip != null) left = Wrap(left);
            if (!AtMostOneRow(a.Apply.Expression))
                throw new NotSupportedException("Firebird stand-in provider: APPLY over more than one row (Firebird 3 has no LATERAL)");
            Push(a.Input.VariableName, left.Map);
            var right = R(a.Apply.Expression);
            Pop();
            var sql = Sql(right);
            var select = right.Select;
            var n = 0;
            var map = right.OutMap.Map(c =>
            {
                var i = n++;
                right.Select = new List<string> { select[i] };
                return "(" + Sql(right) + ")";
            });
            if (a.ExpressionKind == DbExpressionKind.CrossApply)
                left.Where = (left.Where == null ? "" : "(" + left.Where + ") AND ") + "EXISTS (" + sql + ")";
            left.Map = Row(a.Input.VariableName, left.Map, a.Apply.VariableName, map);
            left.Joined = true;
            return left;
        }

        static bool AtMostOneRow(DbExpression e)
        {
            switch (e)
            {
                case DbLimitExpression l: return l.Limit is DbConstantExpression c && Convert.ToInt64(c.Value) <= 1 || AtMostOneRow(l.Argument);
                case DbGroupByExpression g: return g.Keys.Count == 0;
                case DbProjectExpression p: return AtMostOneRow(p.Input.Expression);
                case DbFilterExpression f: return AtMostOneRow(f.Input.Expression);
                case DbSortExpression s: return AtMostOneRow(s.Input.Expression);
                case DbDistinctExpression d: return AtMostOneRow(d.Argument);
                default: return false;
            }
        }

        #endregion

        #region Scalars

        Node N(DbExpression e)
        {
            switch (e)
            {
                case DbVariableReferenceExpression v: return Lookup(v.VariableName);
                case DbPropertyExpression p: return N(p.Instance).Get(p.Property.Name);
                case DbNewInstanceExpression n when n.ResultType.EdmType is RowType row:
                    return new Node(row.Properties.Select((p, i) => new KeyValuePair<string, Node>(p.Name, N(n.Arguments[i]))).ToList());
                default: return new Node(E(e));
            }
        }

        Node Lookup(string name)
        {
            for (var i = scope.Count - 1; i >= 0; i--)
                if (scope[i].Key == name) return scope[i].Value;
            throw new InvalidOperationException("Firebird stand-in provider: unknown variable " + name);
        }

        string E(DbExpression e)
        {
            switch (e)
            {
                case DbConstantExpression c:
                    if (dml)
                    {
                        var name = "@p" + Parameters.Count;
                        Parameters.Add(Tuple.Create(name.Substring(1), c.ResultType, c.Value));
                        return name;
                    }
                    return Literal(c.Value, c.ResultType);
                case DbNullExpression _: return "NULL"; // untyped: Firebird takes the type from the context (a typed DATE/TIMESTAMP null breaks UNION ALL)
                case DbParameterReferenceExpression p:
                    // Typed: Firebird cannot infer "? IS NULL"; a decimal with no facets keeps 6 places.
                    var type = Kind(p.ResultType) == PrimitiveTypeKind.Decimal && FbProviderManifest.Facet(p.ResultType, "Scale") == null ? "DECIMAL(18, 6)" : StoreType(p.ResultType);
                    return "CAST(@" + p.ParameterName + " AS " + type + ")";
                case DbPropertyExpression _:
                case DbVariableReferenceExpression _:
                    {
                        var node = N(e);
                        if (node.Fields != null) throw new NotSupportedException("Firebird stand-in provider: row used as a value");
                        return node.Sql;
                    }
                case DbComparisonExpression c:
                    {
                        var op = c.ExpressionKind == DbExpressionKind.Equals ? " = " : c.ExpressionKind == DbExpressionKind.NotEquals ? " <> "
                            : c.ExpressionKind == DbExpressionKind.LessThan ? " < " : c.ExpressionKind == DbExpressionKind.LessThanOrEquals ? " <= "
                            : c.ExpressionKind == DbExpressionKind.GreaterThan ? " > " : " >= ";
                        return "(" + E(c.Left) + op + E(c.Right) + ")";
                    }
                case DbLikeExpression l:
                    return "(" + E(l.Argument) + " LIKE " + E(l.Pattern) + (l.Escape is DbNullExpression ? "" : " ESCAPE " + E(l.Escape)) + ")";
                case DbIsNullExpression n:
                    {
                        var node = N(n.Argument);
                        return "(" + (node.Fields == null ? node.Sql : node.Leaves().First()) + " IS NULL)";
                    }
                case DbAndExpression a: return "(" + E(a.Left) + " AND " + E(a.Right) + ")";
                case DbOrExpression o: return "(" + E(o.Left) + " OR " + E(o.Right) + ")";
                case DbNotExpression n: return "(NOT " + E(n.Argument) + ")";
                case DbArithmeticExpression a:
                    {
                        var args = a.Arguments.Select(E).ToList();
                        switch (a.ExpressionKind)
                        {
                            case DbExpressionKind.UnaryMinus: return "(-" + args[0] + ")";
                            case DbExpressionKind.Modulo: return "MOD(" + args[0] + ", " + args[1] + ")";
                        }
                        var op = a.ExpressionKind == DbExpressionKind.Plus ? " + " : a.ExpressionKind == DbExpressionKind.Minus ? " - "
                            : a.ExpressionKind == DbExpressionKind.Multiply ? " * " : " / ";
                        return IntCast("(" + args[0] + op + args[1] + ")", a.ResultType);
                    }
                case DbCaseExpression c:
                    {
                        var sb = new StringBuilder("CASE");
                        for (var i = 0; i < c.When.Count; i++) sb.Append(" WHEN ").Append(E(c.When[i])).Append(" THEN ").Append(E(c.Then[i]));
                        if (!(c.Else is DbNullExpression)) sb.Append(" ELSE ").Append(E(c.Else));
                        return sb.Append(" END").ToString();
                    }
                case DbCastExpression c: return "CAST(" + E(c.Argument) + " AS " + StoreType(c.ResultType) + ")";
                case DbFunctionExpression f: return Function(f);
                case DbIsEmptyExpression i: return "(NOT EXISTS (" + Sql(R(i.Argument)) + "))";
                case DbElementExpression el: return "(" + Sql(R(el.Argument)) + ")";
                case DbInExpression i:
                    {
                        // Firebird takes at most 1500 values in one IN list.
                        var item = E(i.Item);
                        var values = i.List.Select(E).ToList();
                        var lists = Enumerable.Range(0, (values.Count + 1499) / 1500).Select(n => item + " IN (" + string.Join(", ", values.Skip(n * 1500).Take(1500)) + ")");
                        return "(" + string.Join(" OR ", lists) + ")";
                    }
                default: throw new NotSupportedException("Firebird stand-in provider: expression " + e.ExpressionKind);
            }
        }

        static PrimitiveTypeKind Kind(TypeUsage t) => ((PrimitiveType)t.EdmType).PrimitiveTypeKind;

        /// <summary>Firebird widens integer arithmetic and aggregates to BIGINT; EF reads the exact CLR type.</summary>
        static string IntCast(string sql, TypeUsage t)
        {
            switch (Kind(t))
            {
                case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Byte: return "CAST(" + sql + " AS SMALLINT)";
                case PrimitiveTypeKind.Int32: return "CAST(" + sql + " AS INTEGER)";
                default: return sql;
            }
        }

        internal static string StoreType(TypeUsage t)
        {
            switch (Kind(t))
            {
                case PrimitiveTypeKind.Boolean: return "BOOLEAN";
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return "SMALLINT";
                case PrimitiveTypeKind.Int32: return "INTEGER";
                case PrimitiveTypeKind.Int64: return "BIGINT";
                case PrimitiveTypeKind.Single: return "FLOAT";
                case PrimitiveTypeKind.Double: return "DOUBLE PRECISION";
                case PrimitiveTypeKind.Decimal:
                    {
                        var precision = Math.Min((byte)(FbProviderManifest.Facet(t, "Precision") ?? (byte)18), (byte)18);
                        return "DECIMAL(" + precision + ", " + Math.Min((byte)(FbProviderManifest.Facet(t, "Scale") ?? (byte)4), precision) + ")";
                    }
                case PrimitiveTypeKind.DateTime: return t.EdmType.Name == "date" ? "DATE" : "TIMESTAMP";
                case PrimitiveTypeKind.Time: return "TIME";
                case PrimitiveTypeKind.Guid: return "CHAR(16) CHARACTER SET OCTETS";
                case PrimitiveTypeKind.Binary: return "BLOB SUB_TYPE BINARY";
                case PrimitiveTypeKind.String:
                    if (t.EdmType.Name == "blob sub_type text") return "BLOB SUB_TYPE TEXT";
                    var n = FbProviderManifest.Facet(t, "MaxLength") is int m && m <= 32765 ? m : FbProviderManifest.MaxVarchar;
                    return (FbProviderManifest.Facet(t, "FixedLength") is bool f && f ? "CHAR(" : "VARCHAR(") + n + ")";
                default: throw new NotSupportedException("Firebird stand-in provider: type " + t.EdmType.Name);
            }
        }

        static string Literal(object value, TypeUsage t)
        {
            var inv = CultureInfo.InvariantCulture;
            switch (value)
            {
                case string s: return "'" + s.Replace("'", "''") + "'";
                case bool b: return b ? "TRUE" : "FALSE";
                case byte _:
                case sbyte _:
                case short _: return "CAST(" + Convert.ToString(value, inv) + " AS SMALLINT)";
                case int i: return i.ToString(inv);
                case long l: return "CAST(" + l.ToString(inv) + " AS BIGINT)";
                case decimal d:
                    {
                        var s = d.ToString(inv);
                        var scale = s.Contains(".") ? s.Length - s.IndexOf('.') - 1 : 0;
                        return "CAST(" + s + " AS DECIMAL(18, " + scale + "))";
                    }
                case double d: return "CAST(" + d.ToString("R", inv) + " AS DOUBLE PRECISION)";
                case float f: return "CAST(" + f.ToString("R", inv) + " AS FLOAT)";
                case DateTime dt: return t.EdmType.Name == "date" ? "DATE '" + dt.ToString("yyyy-MM-dd", inv) + "'" : "TIMESTAMP '" + dt.ToString("yyyy-MM-dd HH:mm:ss.ffff", inv) + "'";
                case TimeSpan ts: return "TIME '" + ts.ToString(@"hh\:mm\:ss\.ffff", inv) + "'";
                case Guid g: return "CHAR_TO_UUID('" + g + "')";
                case byte[] bytes: return "X'" + BitConverter.ToString(bytes).Replace("-", "") + "'";
                default: throw new NotSupportedException("Firebird stand-in provider: constant " + value.GetType().Name);
            }
        }

        string Function(DbFunctionExpression f)
        {
            var a = f.Arguments.Select(E).ToList();
            if (f.Function.NamespaceName != "Edm")
                return f.Function.Name.ToUpperInvariant() + "(" + string.Join(", ", a) + ")";
            string Part(string part) => "CAST(EXTRACT(" + part + " FROM " + a[0] + ") AS INTEGER)";
            string Add(string unit) => "DATEADD(" + unit + ", " + a[1] + ", " + a[0] + ")";
            string Diff(string unit) => "CAST(DATEDIFF(" + unit + ", " + a[0] + ", " + a[1] + ") AS INTEGER)";
            switch (f.Function.Name)
            {
                case "Contains": return "(POSITION(" + a[1] + " IN " + a[0] + ") > 0)";
                case "StartsWith": return "(" + a[0] + " STARTING WITH " + a[1] + ")";
                case "EndsWith": return "(RIGHT(" + a[0] + ", CHAR_LENGTH(" + a[1] + ")) = " + a[1] + ")";
                case "IndexOf": return "POSITION(" + a[0] + " IN " + a[1] + ")";
                case "ToUpper": return "UPPER(" + a[0] + ")";
                case "ToLower": return "LOWER(" + a[0] + ")";
                case "Trim": return "TRIM(" + a[0] + ")";
                case "LTrim": return "TRIM(LEADING FROM " + a[0] + ")";
                case "RTrim": return "TRIM(TRAILING FROM " + a[0] + ")";
                case "Substring": return "SUBSTRING(" + a[0] + " FROM " + a[1] + " FOR " + a[2] + ")";
                case "Length": return "CAST(CHAR_LENGTH(" + a[0] + ") AS INTEGER)";
                case "Concat": return "(" + a[0] + " || " + a[1] + ")";
                case "Left": return "LEFT(" + a[0] + ", " + a[1] + ")";
                case "Right": return "RIGHT(" + a[0] + ", " + a[1] + ")";
                case "Replace": return "REPLACE(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "Reverse": return "REVERSE(" + a[0] + ")";
                case "Year": return Part("YEAR");
                case "Month": return Part("MONTH");
                case "Day": return Part("DAY");
                case "Hour": return Part("HOUR");
                case "Minute": return Part("MINUTE");
                case "Second": return "CAST(FLOOR(EXTRACT(SECOND FROM " + a[0] + ")) AS INTEGER)";
                case "Millisecond": return Part("MILLISECOND");
                case "DayOfYear": return "CAST(EXTRACT(YEARDAY FROM " + a[0] + ") + 1 AS INTEGER)";
                case "AddYears": return Add("YEAR");
                case "AddMonths": return Add("MONTH");
                case "AddDays": return Add("DAY");
                case "AddHours": return Add("HOUR");
                case "AddMinutes": return Add("MINUTE");
                case "AddSeconds": return Add("SECOND");
                case "AddMilliseconds": return Add("MILLISECOND");
                case "DiffYears": return Diff("YEAR");
                case "DiffMonths": return Diff("MONTH");
                case "DiffDays": return Diff("DAY");
                case "DiffHours": return Diff("HOUR");
                case "DiffMinutes": return Diff("MINUTE");
                case "DiffSeconds": return Diff("SECOND");
                case "DiffMilliseconds": return Diff("MILLISECOND");
                case "TruncateTime": return "CAST(CAST(" + a[0] + " AS DATE) AS TIMESTAMP)";
                case "CurrentDateTime": return "CAST(CURRENT_TIMESTAMP AS TIMESTAMP)";
                case "Abs": return "ABS(" + a[0] + ")";
                case "Floor": return "FLOOR(" + a[0] + ")";
                case "Ceiling": return "CEILING(" + a[0] + ")";
                case "Round": return "ROUND(" + a[0] + ", " + (a.Count > 1 ? a[1] : "0") + ")";
                case "Truncate": return "TRUNC(" + a[0] + ", " + a[1] + ")";
                case "Power": return "POWER(" + a[0] + ", " + a[1] + ")";
                case "NewGuid": return "GEN_UUID()";
                default: throw new NotSupportedException("Firebird stand-in provider: function Edm." + f.Function.Name);
            }
        }

        #endregion
    }
}
