// Stand-in for a missing package: no served package has a migration SQL generator for
// System.Data.SQLite. This one turns what automatic migration sends for this site's model into
// SQLite statements, and refuses any other operation.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Linq;

namespace eadviva.Migrations
{
    public class SQLiteMigrationSqlGenerator : MigrationSqlGenerator
    {
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            var statements = new List<MigrationStatement>();
            foreach (var operation in migrationOperations)
            {
                var table = operation as CreateTableOperation;
                var history = operation as HistoryOperation;
                if (table != null)
                    statements.Add(new MigrationStatement { Sql = CreateTable(table) });
                else if (history != null)
                    statements.AddRange(history.CommandTrees.Select(tree => new MigrationStatement { Sql = Insert(tree) }));
                else
                    throw new NotSupportedException(operation.GetType().Name);
            }
            return statements;
        }

        private static string CreateTable(CreateTableOperation table)
        {
            var columns = table.Columns.Select(c => Quote(c.Name) + " " + StoreType(c.Type)
                + (c.IsIdentity ? " PRIMARY KEY AUTOINCREMENT" : c.IsNullable == false ? " NOT NULL" : "")).ToList();
            if (!table.Columns.Any(c => c.IsIdentity))
                columns.Add("PRIMARY KEY (" + string.Join(", ", table.PrimaryKey.Columns.Select(Quote)) + ")");
            // SQLite has no schemas: "dbo.UserObjs" is created as "UserObjs".
            return "CREATE TABLE " + Quote(table.Name.Substring(table.Name.LastIndexOf('.') + 1)) + " (" + string.Join(", ", columns) + ")";
        }

        private static string StoreType(PrimitiveTypeKind type)
        {
            switch (type)
            {
                case PrimitiveTypeKind.Int32: return "INTEGER";
                case PrimitiveTypeKind.String: return "TEXT";
                case PrimitiveTypeKind.Binary: return "BLOB";
                // Only Int32, String and Binary columns get a store type; any other kind, such as
                // DateTime or Decimal, throws here, while EF's own generators map them.
                default: throw new NotSupportedException(type.ToString());
            }
        }

        private static string Insert(DbModificationCommandTree tree)
        {
            // EF makes every value here (migration id, context key, model, version); a
            // MigrationStatement carries no parameters, so they are written as literals.
            var clauses = ((DbInsertCommandTree)tree).SetClauses.Cast<DbSetClause>().ToList();
            var set = ((DbScanExpression)tree.Target.Expression).Target;
            return "INSERT INTO " + Quote(set.Table ?? set.Name)
                + " (" + string.Join(", ", clauses.Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name))) + ")"
                + " VALUES (" + string.Join(", ", clauses.Select(c => Literal(((DbConstantExpression)c.Value).Value))) + ")";
        }

        private static string Literal(object value)
        {
            var bytes = value as byte[];
            if (bytes != null)
                return "X'" + BitConverter.ToString(bytes).Replace("-", "") + "'";
            return "'" + value.ToString().Replace("'", "''") + "'";
        }

        private static string Quote(string name)
        {
            return "\"" + name + "\"";
        }
    }
}
