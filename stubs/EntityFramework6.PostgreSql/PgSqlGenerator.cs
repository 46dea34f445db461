// Stands in for an Entity Framework 6 PostgreSQL provider, which is not available here; written for this project.
// Turns EF6 store command trees into PostgreSQL SQL text.
//
// Every relational expression becomes a Select under construction. A Select's Output is a tree of
// Fragments: Scalar leaves hold SQL expressions valid inside that Select, Row nodes name the fields of
// records (entity rows, join results, projected anonymous types). A variable bound by an expression
// binding evaluates to the Output tree of its input, so property access simply walks the tree. Operators
// fold into the Select they apply to when SQL's clause order allows it; otherwise the Select is wrapped
// as a derived table and its leaves become columns of that table.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;
using Npgsql;

namespace EntityFramework6.PostgreSql
{
    internal sealed class PgSqlGenerator : DbExpressionVisitor<PgSqlGenerator.Fragment>
    {
        internal abstract class Fragment
        {
        }

        internal sealed class Scalar : Fragment
        {
            public readonly string Sql;
            public readonly bool NotNull;
            public Scalar(string sql, bool notNull = false) { Sql = sql; NotNull = notNull; }
        }

        internal sealed class Row : Fragment
        {
            public readonly List<KeyValuePair<string, Fragment>> Fields = new List<KeyValuePair<string, Fragment>>();

            public Row Add(string name, Fragment value)
            {
                Fields.Add(new KeyValuePair<string, Fragment>(name, value));
                return this;
            }

            public Fragment this[string name]
            {
                get
                {
                    foreach (var f in Fields)
                        if (f.Key == name) return f.Value;
                    throw new InvalidOperationException("The row has no field '" + name + "'.");
                }
            }
        }

        internal sealed class Select : Fragment
        {
            public string From;
            public bool SingleSource;
            public bool IsTable;
            public bool Projected;
            public string Where;
            public List<string> GroupBy;
            public List<string> OrderBy = new List<string>();
            public string Limit;
            public bool WithTies;
            public string Offset;
            public bool Distinct;
            public Fragment Output;

            public bool IsPlainFrom =>
                From != null && !Projected && Where == null && GroupBy == null && OrderBy.Count == 0
                && Limit == null && Offset == null && !Distinct;
        }

        private readonly List<KeyValuePair<string, Fragment>> _scope = new List<KeyValuePair<string, Fragment>>();
        private readonly List<NpgsqlParameter> _parameters;
        private readonly bool _constantsAsParameters;
        private int _aliasCount;

        private PgSqlGenerator(List<NpgsqlParameter> parameters, bool constantsAsParameters)
        {
            _parameters = parameters;
            _constantsAsParameters = constantsAsParameters;
        }

        public static string Generate(DbCommandTree tree, List<NpgsqlParameter> parameters)
        {
            switch (tree)
            {
                case DbQueryCommandTree query:
                    return new PgSqlGenerator(parameters, false).Query(query.Query);
                case DbInsertCommandTree insert:
                    return new PgSqlGenerator(parameters, true).Insert(insert);
                case DbUpdateCommandTree update:
                    return new PgSqlGenerator(parameters, true).Update(update);
                case DbDeleteCommandTree delete:
                    return new PgSqlGenerator(parameters, true).Delete(delete);
                default:
                    throw new NotSupportedException("The PostgreSQL provider does not support " + tree.GetType().Name + ".");
            }
        }

        // ---- statements ----

        private string Query(DbExpression query)
        {
            Select s = Relational(query);
            return Text(s, SelectList(s));
        }

        private string Insert(DbInsertCommandTree tree)
        {
            var set = ((DbScanExpression)tree.Target.Expression).Target;
            var sb = new StringBuilder("INSERT INTO ").Append(TableName(set));
            if (tree.SetClauses.Count == 0)
            {
                sb.Append(" DEFAULT VALUES");
            }
            else
            {
                BindTarget(tree.Target, set);
                var names = new List<string>();
                var values = new List<string>();
                foreach (DbSetClause clause in tree.SetClauses)
                {
                    names.Add(Quote(((DbPropertyExpression)clause.Property).Property.Name));
                    values.Add(Sql(clause.Value));
                }
                sb.Append(" (").Append(string.Join(", ", names)).Append(") VALUES (").Append(string.Join(", ", values)).Append(")");
            }
            AppendReturning(sb, tree.Target, set, tree.Returning);
            return sb.ToString();
        }

        private string Update(DbUpdateCommandTree tree)
        {
            var set = ((DbScanExpression)tree.Target.Expression).Target;
            BindTarget(tree.Target, set);
            var sb = new StringBuilder("UPDATE ").Append(TableName(set)).Append(" SET ");
            if (tree.SetClauses.Count == 0)
            {
                var type = set.ElementType;
                var column = type.Members.FirstOrDefault(m => !type.KeyMembers.Contains(m)) ?? type.Members[0];
                sb.Append(Quote(column.Name)).Append(" = ").Append(Quote(column.Name));
            }
            else
            {
                sb.Append(string.Join(", ", tree.SetClauses.Cast<DbSetClause>().Select(c =>
                    Quote(((DbPropertyExpression)c.Property).Property.Name) + " = " + Sql(c.Value))));
            }
            if (tree.Predicate != null)
                sb.Append(" WHERE ").Append(Sql(tree.Predicate));
            AppendReturning(sb, tree.Target, set, tree.Returning);
            return sb.ToString();
        }

        private string Delete(DbDeleteCommandTree tree)
        {
            var set = ((DbScanExpression)tree.Target.Expression).Target;
            BindTarget(tree.Target, set);
            var sb = new StringBuilder("DELETE FROM ").Append(TableName(set));
            if (tree.Predicate != null)
                sb.Append(" WHERE ").Append(Sql(tree.Predicate));
            return sb.ToString();
        }

        private void BindTarget(DbExpressionBinding target, EntitySetBase set)
        {
            var row = new Row();
            foreach (EdmMember m in set.ElementType.Members)
                row.Add(m.Name, new Scalar(Quote(m.Name)));
            _scope.Clear();
            Bind(target.VariableName, row);
        }

        private void AppendReturning(StringBuilder sb, DbExpressionBinding target, EntitySetBase set, DbExpression returning)
        {
            if (returning == null) return;
            BindTarget(target, set);
            var columns = new List<string>();
            Columns(returning.Accept(this), "C", null, columns, new HashSet<string>(), null);
            sb.Append(" RETURNING ").Append(string.Join(", ", columns));
        }

        // ---- select helpers ----

        private Select Relational(DbExpression e)
        {
            var s = e.Accept(this) as Select;
            if (s == null)
                throw new NotSupportedException("Expected a relational expression, got " + e.ExpressionKind + ".");
            return s;
        }

        private string Sql(DbExpression e)
        {
            Fragment f = e.Accept(this);
            var scalar = f as Scalar;
            if (scalar != null) return scalar.Sql;
            if (f is Select) return "(" + Text((Select)f, SelectList((Select)f)) + ")";
            throw new NotSupportedException("The PostgreSQL provider cannot use a " + e.ExpressionKind + " expression of type "
                + e.ResultType.EdmType.Name + " as a single value.");
        }

        private string NewAlias() => Quote("t" + (_aliasCount++).ToString(CultureInfo.InvariantCulture));

        private int Bind(string name, Fragment value)
        {
            _scope.Add(new KeyValuePair<string, Fragment>(name, value));
            return _scope.Count - 1;
        }

        private void Unbind(int mark) => _scope.RemoveRange(mark, _scope.Count - mark);

        private Select Input(DbExpressionBinding binding, Func<Select, bool> canMerge, out int mark)
        {
            Select s = Relational(binding.Expression);
            if (!canMerge(s)) s = Wrap(s);
            mark = Bind(binding.VariableName, s.Output);
            return s;
        }

        private static bool Open(Select s) => s.GroupBy == null && s.Limit == null && s.Offset == null && !s.Distinct;

        // Filtering or sorting on a projection that computes subqueries would repeat them in every clause.
        private static bool OpenCheap(Select s) =>
            Open(s) && !(s.Projected && Leaves(s.Output, new List<Scalar>()).Any(l => l.Sql.Contains("(SELECT ")));

        // Flattens an output tree into select-list entries; returns the same tree with its leaves renamed to
        // "alias"."column" (or the bare column names when alias is null).
        private static Fragment Columns(Fragment f, string hint, string alias, List<string> selectList,
            HashSet<string> used, List<string> names)
        {
            var row = f as Row;
            if (row != null)
            {
                var result = new Row();
                foreach (var field in row.Fields)
                    result.Add(field.Key, Columns(field.Value, field.Key, alias, selectList, used, names));
                return result;
            }
            var scalar = f as Scalar;
            if (scalar == null)
                throw new NotSupportedException("The PostgreSQL provider cannot select a nested collection.");
            string name = hint.Length > 40 ? hint.Substring(0, 40) : hint;
            for (int i = 1; !used.Add(name); i++)
                name = (hint.Length > 40 ? hint.Substring(0, 40) : hint) + i.ToString(CultureInfo.InvariantCulture);
            selectList.Add(scalar.Sql + " AS " + Quote(name));
            names?.Add(name);
            return new Scalar(alias == null ? Quote(name) : alias + "." + Quote(name), scalar.NotNull);
        }

        // The same tree with every leaf marked nullable, for the optional side of an outer join.
        private static Fragment Nullable(Fragment f)
        {
            if (f is Row row)
            {
                var result = new Row();
                foreach (var field in row.Fields) result.Add(field.Key, Nullable(field.Value));
                return result;
            }
            return f is Scalar scalar && scalar.NotNull ? new Scalar(scalar.Sql) : f;
        }

        private static List<Scalar> Leaves(Fragment f, List<Scalar> into)
        {
            if (f is Row row)
                foreach (var field in row.Fields) Leaves(field.Value, into);
            else if (f is Scalar scalar)
                into.Add(scalar);
            else
                throw new NotSupportedException("The PostgreSQL provider cannot select a nested collection.");
            return into;
        }

        private static List<string> SelectList(Select s)
        {
            var columns = new List<string>();
            Columns(s.Output, "C", null, columns, new HashSet<string>(), null);
            return columns;
        }

        private Select Wrap(Select s)
        {
            string alias = NewAlias();
            var columns = new List<string>();
            Fragment output = Columns(s.Output, "C", alias, columns, new HashSet<string>(), null);
            return new Select
            {
                From = "(" + Text(s, columns) + ") AS " + alias,
                SingleSource = true,
                Output = output,
            };
        }

        private static string Text(Select s, List<string> selectList)
        {
            var sb = new StringBuilder("SELECT ");
            if (s.Distinct) sb.Append("DISTINCT ");
            sb.Append(selectList.Count == 0 ? "1" : string.Join(", ", selectList));
            if (s.From != null) sb.Append(" FROM ").Append(s.From);
            if (s.Where != null) sb.Append(" WHERE ").Append(s.Where);
            if (s.GroupBy != null && s.GroupBy.Count > 0) sb.Append(" GROUP BY ").Append(string.Join(", ", s.GroupBy));
            if (s.OrderBy.Count > 0) sb.Append(" ORDER BY ").Append(string.Join(", ", s.OrderBy));
            if (s.Offset != null) sb.Append(" OFFSET ").Append(s.Offset);
            if (s.Limit != null)
            {
                if (s.WithTies && s.OrderBy.Count > 0)
                    sb.Append(" FETCH FIRST (").Append(s.Limit).Append(") ROWS WITH TIES");
                else
                    sb.Append(" LIMIT ").Append(s.Limit);
            }
            return sb.ToString();
        }

        private List<string> SortKeys(IEnumerable<DbSortClause> clauses)
        {
            var keys = new List<string>();
            foreach (DbSortClause c in clauses)
            {
                var fragment = c.Expression.Accept(this) as Scalar;
                if (fragment == null)
                    throw new NotSupportedException("The PostgreSQL provider can only sort by single values.");
                string key = fragment.Sql;
                if (!string.IsNullOrEmpty(c.Collation)) key += " COLLATE " + Quote(c.Collation);
                bool nullable = !fragment.NotNull;
                // SQL Server and LINQ to Objects put nulls first in ascending order; PostgreSQL puts them last.
                keys.Add(key + (c.Ascending ? (nullable ? " ASC NULLS FIRST" : " ASC") : (nullable ? " DESC NULLS LAST" : " DESC")));
            }
            return keys;
        }

        internal static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        private static string TableName(EntitySetBase set)
        {
            string schema = string.IsNullOrEmpty(set.Schema) || set.Schema == "dbo" ? "public" : set.Schema;
            return Quote(schema) + "." + Quote(string.IsNullOrEmpty(set.Table) ? set.Name : set.Table);
        }

        // ---- relational expressions ----

        public override Fragment Visit(DbScanExpression e)
        {
            var set = e.Target;
            string alias = NewAlias();
            var row = new Row();
            foreach (EdmMember m in set.ElementType.Members)
                row.Add(m.Name, new Scalar(alias + "." + Quote(m.Name), m is EdmProperty p && !p.Nullable));
            string source = string.IsNullOrEmpty(set.DefiningQuery) ? TableName(set) : "(" + set.DefiningQuery + ")";
            return new Select { From = source + " AS " + alias, SingleSource = true, IsTable = true, Output = row };
        }

        public override Fragment Visit(DbFilterExpression e)
        {
            Select s = Input(e.Input, OpenCheap, out int mark);
            string predicate = Sql(e.Predicate);
            Unbind(mark);
            s.Where = s.Where == null ? predicate : "(" + s.Where + ") AND (" + predicate + ")";
            return s;
        }

        public override Fragment Visit(DbProjectExpression e)
        {
            Select s = Input(e.Input, x => x.GroupBy == null && !x.Distinct, out int mark);
            Fragment output = e.Projection.Accept(this);
            Unbind(mark);
            if (output is Select)
                throw new NotSupportedException("The PostgreSQL provider cannot project a nested collection.");
            s.Output = output;
            s.Projected = true;
            return s;
        }

        public override Fragment Visit(DbSortExpression e)
        {
            Select s = Input(e.Input, OpenCheap, out int mark);
            s.OrderBy = SortKeys(e.SortOrder);
            Unbind(mark);
            return s;
        }

        public override Fragment Visit(DbSkipExpression e)
        {
            Select s = Input(e.Input, OpenCheap, out int mark);
            s.OrderBy = SortKeys(e.SortOrder);
            Unbind(mark);
            s.Offset = Sql(e.Count);
            return s;
        }

        public override Fragment Visit(DbLimitExpression e)
        {
            Select s = Relational(e.Argument);
            if (s.Limit != null) s = Wrap(s);
            s.Limit = Sql(e.Limit);
            s.WithTies = e.WithTies;
            return s;
        }

        public override Fragment Visit(DbDistinctExpression e)
        {
            Select s = Relational(e.Argument);
            if (!Open(s)) s = Wrap(s);
            s.Distinct = true;
            s.OrderBy.Clear();
            return s;
        }

        public override Fragment Visit(DbGroupByExpression e)
        {
            Select s = Relational(e.Input.Expression);
            if (!Open(s)) s = Wrap(s);
            int mark = Bind(e.Input.VariableName, s.Output);
            Bind(e.Input.GroupVariableName, s.Output);

            var keys = new List<Scalar>();
            foreach (DbExpression k in e.Keys)
            {
                var key = k.Accept(this) as Scalar
                    ?? throw new NotSupportedException("The PostgreSQL provider can only group by single values.");
                // A bare constant in GROUP BY would be read as a select-list position.
                if (k is DbConstantExpression) key = new Scalar("CAST(" + key.Sql + " AS " + TypeName(k.ResultType) + ")");
                keys.Add(key);
            }
            var aggregates = e.Aggregates.Select(Aggregate).ToList();
            Unbind(mark);

            var rowType = (RowType)((CollectionType)e.ResultType.EdmType).TypeUsage.EdmType;
            var output = new Row();
            for (int i = 0; i < rowType.Properties.Count; i++)
                output.Add(rowType.Properties[i].Name, i < keys.Count ? keys[i] : new Scalar(aggregates[i - keys.Count]));
            s.GroupBy = keys.Select(k => k.Sql).ToList();
            s.OrderBy.Clear();
            s.Output = output;
            s.Projected = true;
            return s;
        }

        private string Aggregate(DbAggregate aggregate)
        {
            var fa = aggregate as DbFunctionAggregate;
            if (fa == null)
                throw new NotSupportedException("The PostgreSQL provider supports only function aggregates.");
            string arg = (fa.Distinct ? "DISTINCT " : "") + string.Join(", ", fa.Arguments.Select(Sql));
            switch (fa.Function.Name)
            {
                case "Count": return "CAST(COUNT(" + arg + ") AS integer)";
                case "BigCount": return "COUNT(" + arg + ")";
                case "Sum":
                case "Min":
                case "Max":
                case "Avg":
                    string call = fa.Function.Name.ToUpperInvariant() + "(" + arg + ")";
                    return IsNumeric(fa.ResultType) ? "CAST(" + call + " AS " + TypeName(fa.ResultType) + ")" : call;
                case "StDev": return "stddev_samp(" + arg + ")";
                case "StDevP": return "stddev_pop(" + arg + ")";
                case "Var": return "var_samp(" + arg + ")";
                case "VarP": return "var_pop(" + arg + ")";
                default:
                    return fa.Function.Name + "(" + arg + ")";
            }
        }

        public override Fragment Visit(DbJoinExpression e)
        {
            Select left = Relational(e.Left.Expression);
            if (!left.IsPlainFrom) left = Wrap(left);
            Select right = Relational(e.Right.Expression);
            if (!right.IsPlainFrom) right = Wrap(right);
            int mark = Bind(e.Left.VariableName, left.Output);
            Bind(e.Right.VariableName, right.Output);
            string condition = Sql(e.JoinCondition);
            Unbind(mark);

            string kind;
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.InnerJoin: kind = " INNER JOIN "; break;
                case DbExpressionKind.LeftOuterJoin: kind = " LEFT OUTER JOIN "; break;
                case DbExpressionKind.FullOuterJoin: kind = " FULL OUTER JOIN "; break;
                default: throw new NotSupportedException(e.ExpressionKind.ToString());
            }
            left.From += kind + (right.SingleSource ? right.From : "(" + right.From + ")") + " ON " + condition;
            left.SingleSource = left.IsTable = false;
            Fragment leftOutput = e.ExpressionKind == DbExpressionKind.FullOuterJoin ? Nullable(left.Output) : left.Output;
            Fragment rightOutput = e.ExpressionKind == DbExpressionKind.InnerJoin ? right.Output : Nullable(right.Output);
            left.Output = new Row().Add(e.Left.VariableName, leftOutput).Add(e.Right.VariableName, rightOutput);
            return left;
        }

        public override Fragment Visit(DbCrossJoinExpression e)
        {
            Select result = null;
            var output = new Row();
            foreach (DbExpressionBinding input in e.Inputs)
            {
                Select s = Relational(input.Expression);
                if (!s.IsPlainFrom) s = Wrap(s);
                if (result == null)
                    result = s;
                else
                    result.From += " CROSS JOIN " + (s.SingleSource ? s.From : "(" + s.From + ")");
                output.Add(input.VariableName, s.Output);
            }
            result.SingleSource = result.IsTable = false;
            result.Output = output;
            return result;
        }

        public override Fragment Visit(DbApplyExpression e)
        {
            Select left = Relational(e.Input.Expression);
            if (!left.IsPlainFrom) left = Wrap(left);
            int mark = Bind(e.Input.VariableName, left.Output);
            Select right = Relational(e.Apply.Expression);
            Unbind(mark);

            string source;
            if (right.IsPlainFrom && right.IsTable)
            {
                source = right.From;
            }
            else
            {
                right = Wrap(right);
                source = "LATERAL " + right.From;
            }
            left.From += e.ExpressionKind == DbExpressionKind.OuterApply
                ? " LEFT OUTER JOIN " + source + " ON TRUE"
                : " CROSS JOIN " + source;
            left.SingleSource = left.IsTable = false;
            Fragment rightOutput = e.ExpressionKind == DbExpressionKind.OuterApply ? Nullable(right.Output) : right.Output;
            left.Output = new Row().Add(e.Input.VariableName, left.Output).Add(e.Apply.VariableName, rightOutput);
            return left;
        }

        public override Fragment Visit(DbUnionAllExpression e) => SetOperation(e, "UNION ALL");

        public override Fragment Visit(DbIntersectExpression e) => SetOperation(e, "INTERSECT");

        public override Fragment Visit(DbExceptExpression e) => SetOperation(e, "EXCEPT");

        private Fragment SetOperation(DbBinaryExpression e, string op)
        {
            Select left = Relational(e.Left);
            Select right = Relational(e.Right);
            string alias = NewAlias();
            var leftColumns = new List<string>();
            var names = new List<string>();
            Fragment output = Nullable(Columns(left.Output, "C", alias, leftColumns, new HashSet<string>(), names));
            List<Scalar> rightLeaves = Leaves(right.Output, new List<Scalar>());
            if (rightLeaves.Count != names.Count)
                throw new InvalidOperationException("The two sides of " + op + " have different column counts.");
            var rightColumns = rightLeaves.Select((l, i) => l.Sql + " AS " + Quote(names[i])).ToList();
            return new Select
            {
                From = "((" + Text(left, leftColumns) + ") " + op + " (" + Text(right, rightColumns) + ")) AS " + alias,
                SingleSource = true,
                Output = output,
            };
        }

        public override Fragment Visit(DbElementExpression e)
        {
            Select s = Relational(e.Argument);
            List<string> columns = SelectList(s);
            if (columns.Count != 1)
                throw new NotSupportedException("The PostgreSQL provider needs a single column for a scalar subquery.");
            return new Scalar("(" + Text(s, columns) + ")");
        }

        public override Fragment Visit(DbIsEmptyExpression e) => new Scalar("(NOT " + Exists(e.Argument) + ")");

        private string Exists(DbExpression collection)
        {
            Select s = Relational(collection);
            return "EXISTS (" + Text(s, new List<string>()) + ")";
        }

        public override Fragment Visit(DbQuantifierExpression e)
        {
            Select s = Input(e.Input, Open, out int mark);
            string predicate = Sql(e.Predicate);
            Unbind(mark);
            bool all = e.ExpressionKind == DbExpressionKind.All;
            string condition = all ? "(" + predicate + ") IS NOT TRUE" : predicate;
            s.Where = s.Where == null ? condition : "(" + s.Where + ") AND (" + condition + ")";
            string exists = "EXISTS (" + Text(s, new List<string>()) + ")";
            return new Scalar(all ? "(NOT " + exists + ")" : exists);
        }

        // ---- values ----

        public override Fragment Visit(DbVariableReferenceExpression e)
        {
            for (int i = _scope.Count - 1; i >= 0; i--)
                if (_scope[i].Key == e.VariableName) return _scope[i].Value;
            throw new InvalidOperationException("The variable '" + e.VariableName + "' is not in scope.");
        }

        public override Fragment Visit(DbPropertyExpression e)
        {
            Fragment instance = e.Instance.Accept(this);
            var row = instance as Row;
            if (row == null)
                throw new NotSupportedException("The PostgreSQL provider cannot read property '" + e.Property.Name + "' of a " + e.Instance.ExpressionKind + " expression.");
            return row[e.Property.Name];
        }

        public override Fragment Visit(DbNewInstanceExpression e)
        {
            var collection = e.ResultType.EdmType as CollectionType;
            if (collection != null)
            {
                if (e.Arguments.Count == 0)
                    throw new NotSupportedException("The PostgreSQL provider does not support empty collection constructors.");
                var arms = e.Arguments.Select(a => new Select { Output = a.Accept(this), Projected = true }).ToList();
                if (arms.Count == 1) return arms[0];
                string alias = NewAlias();
                var names = new List<string>();
                var first = new List<string>();
                Fragment output = Columns(arms[0].Output, "C", alias, first, new HashSet<string>(), names);
                var texts = new List<string> { "(" + Text(arms[0], first) + ")" };
                foreach (Select arm in arms.Skip(1))
                    texts.Add("(" + Text(arm, Leaves(arm.Output, new List<Scalar>()).Select((l, i) => l.Sql + " AS " + Quote(names[i])).ToList()) + ")");
                return new Select { From = "(" + string.Join(" UNION ALL ", texts) + ") AS " + alias, SingleSource = true, Output = output };
            }
            var type = e.ResultType.EdmType as StructuralType;
            if (type == null)
                throw new NotSupportedException("The PostgreSQL provider cannot construct " + e.ResultType.EdmType.Name + ".");
            var row = new Row();
            for (int i = 0; i < e.Arguments.Count; i++)
                row.Add(type.Members[i].Name, e.Arguments[i].Accept(this));
            return row;
        }

        public override Fragment Visit(DbConstantExpression e)
        {
            var kind = ((PrimitiveType)e.ResultType.EdmType).PrimitiveTypeKind;
            if (_constantsAsParameters)
            {
                var parameter = new NpgsqlParameter
                {
                    ParameterName = "p" + _parameters.Count.ToString(CultureInfo.InvariantCulture),
                    NpgsqlDbType = PgProviderServices.NpgsqlTypeOf(kind),
                    Value = e.Value ?? DBNull.Value,
                };
                _parameters.Add(parameter);
                return new Scalar("@" + parameter.ParameterName);
            }
            return new Scalar(Literal(e.Value, kind));
        }

        private static string Literal(object value, PrimitiveTypeKind kind)
        {
            var inv = CultureInfo.InvariantCulture;
            switch (kind)
            {
                case PrimitiveTypeKind.Boolean:
                    return (bool)value ? "TRUE" : "FALSE";
                case PrimitiveTypeKind.String:
                    return "'" + ((string)value).Replace("'", "''") + "'";
                case PrimitiveTypeKind.Int32:
                    int i = Convert.ToInt32(value, inv);
                    return i < 0 ? "(" + i.ToString(inv) + ")" : i.ToString(inv);
                case PrimitiveTypeKind.Int64:
                    return "CAST(" + Convert.ToInt64(value, inv).ToString(inv) + " AS bigint)";
                case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                    return "CAST(" + Convert.ToInt16(value, inv).ToString(inv) + " AS smallint)";
                case PrimitiveTypeKind.Decimal:
                    return "CAST(" + ((decimal)value).ToString(inv) + " AS numeric)";
                case PrimitiveTypeKind.Double:
                case PrimitiveTypeKind.Single:
                    double d = Convert.ToDouble(value, inv);
                    string text = double.IsNaN(d) ? "'NaN'" : double.IsPositiveInfinity(d) ? "'Infinity'"
                        : double.IsNegativeInfinity(d) ? "'-Infinity'" : d.ToString("R", inv);
                    return "CAST(" + text + " AS " + (kind == PrimitiveTypeKind.Double ? "double precision" : "real") + ")";
                case PrimitiveTypeKind.DateTime:
                    return "TIMESTAMP '" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.ffffff", inv) + "'";
                case PrimitiveTypeKind.DateTimeOffset:
                    return "TIMESTAMPTZ '" + ((DateTimeOffset)value).ToString("yyyy-MM-dd HH:mm:ss.ffffffzzz", inv) + "'";
                case PrimitiveTypeKind.Time:
                    return "TIME '" + ((TimeSpan)value).ToString("hh\\:mm\\:ss\\.ffffff", inv) + "'";
                case PrimitiveTypeKind.Guid:
                    return "CAST('" + ((Guid)value).ToString("D") + "' AS uuid)";
                case PrimitiveTypeKind.Binary:
                    return "decode('" + string.Concat(((byte[])value).Select(b => b.ToString("x2", inv))) + "', 'hex')";
                default:
                    throw new NotSupportedException("The PostgreSQL provider cannot write a " + kind + " constant.");
            }
        }

        public override Fragment Visit(DbParameterReferenceExpression e) => new Scalar("@" + e.ParameterName);

        public override Fragment Visit(DbNullExpression e)
        {
            return new Scalar(e.ResultType.EdmType is PrimitiveType ? "CAST(NULL AS " + TypeName(e.ResultType) + ")" : "NULL");
        }

        public override Fragment Visit(DbComparisonExpression e)
        {
            string op;
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Equals: op = " = "; break;
                case DbExpressionKind.NotEquals: op = " <> "; break;
                case DbExpressionKind.LessThan: op = " < "; break;
                case DbExpressionKind.LessThanOrEquals: op = " <= "; break;
                case DbExpressionKind.GreaterThan: op = " > "; break;
                case DbExpressionKind.GreaterThanOrEquals: op = " >= "; break;
                default: throw new NotSupportedException(e.ExpressionKind.ToString());
            }
            return new Scalar("(" + Sql(e.Left) + op + Sql(e.Right) + ")");
        }

        public override Fragment Visit(DbAndExpression e) => new Scalar("(" + Sql(e.Left) + " AND " + Sql(e.Right) + ")");

        public override Fragment Visit(DbOrExpression e) => new Scalar("(" + Sql(e.Left) + " OR " + Sql(e.Right) + ")");

        public override Fragment Visit(DbNotExpression e)
        {
            if (e.Argument is DbIsEmptyExpression empty) return new Scalar(Exists(empty.Argument));
            if (e.Argument is DbIsNullExpression isNull) return IsNull(isNull.Argument, false);
            return new Scalar("(NOT " + Sql(e.Argument) + ")");
        }

        public override Fragment Visit(DbIsNullExpression e) => IsNull(e.Argument, true);

        private Fragment IsNull(DbExpression argument, bool isNull)
        {
            Fragment f = argument.Accept(this);
            var leaves = f is Select sub
                ? new List<string> { "(" + Text(sub, SelectList(sub)) + ")" }
                : Leaves(f, new List<Scalar>()).Select(l => l.Sql).ToList();
            string test = isNull ? " IS NULL" : " IS NOT NULL";
            return new Scalar("(" + string.Join(isNull ? " AND " : " OR ", leaves.Select(l => l + test)) + ")");
        }

        public override Fragment Visit(DbArithmeticExpression e)
        {
            if (e.ExpressionKind == DbExpressionKind.UnaryMinus)
                return new Scalar("(- " + Sql(e.Arguments[0]) + ")");
            string op;
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Plus: op = " + "; break;
                case DbExpressionKind.Minus: op = " - "; break;
                case DbExpressionKind.Multiply: op = " * "; break;
                case DbExpressionKind.Divide: op = " / "; break;
                case DbExpressionKind.Modulo: op = " % "; break;
                default: throw new NotSupportedException(e.ExpressionKind.ToString());
            }
            return new Scalar("(" + Sql(e.Arguments[0]) + op + Sql(e.Arguments[1]) + ")");
        }

        public override Fragment Visit(DbCaseExpression e)
        {
            var sb = new StringBuilder("CASE");
            for (int i = 0; i < e.When.Count; i++)
                sb.Append(" WHEN ").Append(Sql(e.When[i])).Append(" THEN ").Append(Sql(e.Then[i]));
            sb.Append(" ELSE ").Append(Sql(e.Else)).Append(" END");
            return new Scalar(sb.ToString());
        }

        public override Fragment Visit(DbCastExpression e) =>
            new Scalar("CAST(" + Sql(e.Argument) + " AS " + TypeName(e.ResultType) + ")");

        public override Fragment Visit(DbLikeExpression e)
        {
            string escape = e.Escape is DbNullExpression ? "''" : Sql(e.Escape);
            return new Scalar("(" + Sql(e.Argument) + " LIKE " + Sql(e.Pattern) + " ESCAPE " + escape + ")");
        }

        public override Fragment Visit(DbInExpression e)
        {
            if (e.List.Count == 0) return new Scalar("FALSE");
            return new Scalar("(" + Sql(e.Item) + " IN (" + string.Join(", ", e.List.Select(Sql)) + "))");
        }

        private static string TypeName(TypeUsage type)
        {
            var primitive = type.EdmType as PrimitiveType;
            if (primitive == null)
                throw new NotSupportedException("The PostgreSQL provider has no SQL type for " + type.EdmType.Name + ".");
            return PgProviderManifest.StoreTypeName(primitive.PrimitiveTypeKind);
        }

        private static bool IsNumeric(TypeUsage type)
        {
            var primitive = type.EdmType as PrimitiveType;
            if (primitive == null) return false;
            switch (primitive.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Int32:
                case PrimitiveTypeKind.Int64:
                case PrimitiveTypeKind.Decimal:
                case PrimitiveTypeKind.Double:
                case PrimitiveTypeKind.Single:
                    return true;
                default:
                    return false;
            }
        }

        // ---- functions ----

        public override Fragment Visit(DbFunctionExpression e)
        {
            var args = e.Arguments;
            if (e.Function.NamespaceName != "Edm")
            {
                string name = e.Function.Name;
                return new Scalar(name + "(" + string.Join(", ", args.Select(Sql)) + ")");
            }
            string a = args.Count > 0 ? Sql(args[0]) : null;
            string b = args.Count > 1 ? Sql(args[1]) : null;
            string c = args.Count > 2 ? Sql(args[2]) : null;
            switch (e.Function.Name)
            {
                case "Concat": return new Scalar("(" + a + " || " + b + ")");
                case "Contains": return new Scalar(Like(args[0], a, args[1], b, "%", "%") ?? "(strpos(" + a + ", " + b + ") > 0)");
                case "StartsWith": return new Scalar(Like(args[0], a, args[1], b, "", "%") ?? "starts_with(" + a + ", " + b + ")");
                case "EndsWith": return new Scalar(Like(args[0], a, args[1], b, "%", "") ?? "(right(" + a + ", char_length(" + b + ")) = " + b + ")");
                case "IndexOf": return new Scalar("strpos(" + b + ", " + a + ")");
                case "Length": return new Scalar("char_length(" + a + ")");
                case "ToLower": return new Scalar("lower(" + a + ")");
                case "ToUpper": return new Scalar("upper(" + a + ")");
                case "Trim": return new Scalar("btrim(" + a + ")");
                case "LTrim": return new Scalar("ltrim(" + a + ")");
                case "RTrim": return new Scalar("rtrim(" + a + ")");
                case "Substring": return new Scalar("substr(" + a + ", " + b + ", " + c + ")");
                case "Left": return new Scalar("left(" + a + ", " + b + ")");
                case "Right": return new Scalar("right(" + a + ", " + b + ")");
                case "Replace": return new Scalar("replace(" + a + ", " + b + ", " + c + ")");
                case "Reverse": return new Scalar("reverse(" + a + ")");

                case "Year": return DatePart("year", a);
                case "Month": return DatePart("month", a);
                case "Day": return DatePart("day", a);
                case "Hour": return DatePart("hour", a);
                case "Minute": return DatePart("minute", a);
                case "DayOfYear": return DatePart("doy", a);
                case "Second": return new Scalar("CAST(floor(date_part('second', " + a + ")) AS integer)");
                case "Millisecond": return new Scalar("(CAST(floor(date_part('milliseconds', " + a + ")) AS integer) % 1000)");
                case "CurrentDateTime": return new Scalar("LOCALTIMESTAMP");
                case "CurrentUtcDateTime": return new Scalar("(now() AT TIME ZONE 'UTC')");
                case "CurrentDateTimeOffset": return new Scalar("now()");
                case "TruncateTime": return new Scalar("date_trunc('day', " + a + ")");
                case "CreateDateTime": return new Scalar("make_timestamp(" + a + ", " + b + ", " + c + ", " + Sql(args[3]) + ", " + Sql(args[4]) + ", " + Sql(args[5]) + ")");
                case "AddYears": return AddInterval(a, b, "1 year");
                case "AddMonths": return AddInterval(a, b, "1 month");
                case "AddDays": return AddInterval(a, b, "1 day");
                case "AddHours": return AddInterval(a, b, "1 hour");
                case "AddMinutes": return AddInterval(a, b, "1 minute");
                case "AddSeconds": return AddInterval(a, b, "1 second");
                case "AddMilliseconds": return AddInterval(a, b, "1 millisecond");
                case "AddMicroseconds": return AddInterval(a, b, "1 microsecond");
                case "DiffYears": return new Scalar("CAST(date_part('year', " + b + ") - date_part('year', " + a + ") AS integer)");
                case "DiffMonths":
                    return new Scalar("CAST((date_part('year', " + b + ") - date_part('year', " + a + ")) * 12 + date_part('month', " + b + ") - date_part('month', " + a + ") AS integer)");
                case "DiffDays": return new Scalar("(CAST(" + b + " AS date) - CAST(" + a + " AS date))");
                case "DiffHours": return DiffUnits("hour", a, b, "3600");
                case "DiffMinutes": return DiffUnits("minute", a, b, "60");
                case "DiffSeconds": return DiffUnits("second", a, b, "1");
                case "DiffMilliseconds": return new Scalar("CAST(floor(date_part('epoch', date_trunc('milliseconds', " + b + ") - date_trunc('milliseconds', " + a + ")) * 1000) AS integer)");

                case "Abs": return new Scalar("abs(" + a + ")");
                case "Ceiling": return new Scalar("ceil(" + a + ")");
                case "Floor": return new Scalar("floor(" + a + ")");
                case "Power": return new Scalar("power(" + a + ", " + b + ")");
                case "Round":
                    return b == null ? new Scalar("round(" + a + ")") : NumericDigits("round", e, a, b);
                case "Truncate":
                    return b == null ? new Scalar("trunc(" + a + ")") : NumericDigits("trunc", e, a, b);

                case "NewGuid": return new Scalar("gen_random_uuid()");
                case "BitwiseAnd": return new Scalar("(" + a + " & " + b + ")");
                case "BitwiseOr": return new Scalar("(" + a + " | " + b + ")");
                case "BitwiseXor": return new Scalar("(" + a + " # " + b + ")");
                case "BitwiseNot": return new Scalar("(~ " + a + ")");
                default:
                    throw new NotSupportedException("The PostgreSQL provider does not translate the canonical function Edm." + e.Function.Name + ".");
            }
        }

        // A constant search string becomes a LIKE pattern with its wildcards escaped; anything else returns null.
        private static string Like(DbExpression target, string targetSql, DbExpression search, string searchSql, string before, string after)
        {
            var constant = search as DbConstantExpression;
            if (constant == null || !(constant.Value is string)) return null;
            string escaped = ((string)constant.Value).Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
            return "(" + targetSql + " LIKE " + Literal(before + escaped + after, PrimitiveTypeKind.String) + " ESCAPE '\\')";
        }

        private static Scalar DatePart(string part, string a) => new Scalar("CAST(date_part('" + part + "', " + a + ") AS integer)");

        private static Scalar AddInterval(string a, string n, string unit) => new Scalar("(" + a + " + " + n + " * INTERVAL '" + unit + "')");

        private static Scalar DiffUnits(string unit, string a, string b, string seconds) =>
            new Scalar("CAST(date_part('epoch', date_trunc('" + unit + "', " + b + ") - date_trunc('" + unit + "', " + a + ")) / " + seconds + " AS integer)");

        private static Scalar NumericDigits(string function, DbFunctionExpression e, string a, string digits)
        {
            string call = function + "(CAST(" + a + " AS numeric), " + digits + ")";
            return new Scalar(TypeName(e.ResultType) == "numeric" ? call : "CAST(" + call + " AS " + TypeName(e.ResultType) + ")");
        }

        // ---- not used by store command trees ----

        public override Fragment Visit(DbExpression e) => throw Unsupported(e);
        public override Fragment Visit(DbDerefExpression e) => throw Unsupported(e);
        public override Fragment Visit(DbEntityRefExpression e) => throw Unsupported(e);
        public override Fragment Visit(DbIsOfExpression e) => throw Unsupported(e);
        public override Fragment Visit(DbOfTypeExpression e) => throw Unsupported(e);
        public override Fragment Visit(DbRefExpression e) => throw Unsupported(e);
        public override Fragment Visit(DbRefKeyExpression e) => throw Unsupported(e);
        public override Fragment Visit(DbRelationshipNavigationExpression e) => throw Unsupported(e);
        public override Fragment Visit(DbTreatExpression e) => throw Unsupported(e);
        public override Fragment Visit(DbLambdaExpression e) => throw Unsupported(e);

        private static Exception Unsupported(DbExpression e) =>
            new NotSupportedException("The PostgreSQL provider does not support " + e.ExpressionKind + " expressions.");
    }
}
