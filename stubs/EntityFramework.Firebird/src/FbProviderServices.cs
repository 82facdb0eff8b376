// Stand-in for the unavailable Entity Framework 6 provider for Firebird: provider services over FirebirdSql.Data.FirebirdClient.
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using FirebirdSql.Data.FirebirdClient;

namespace EntityFramework.Firebird
{
    /// <summary>
    /// This stub overrides no database creation, existence check or deletion, so those calls reach
    /// the EF base class, which throws ProviderIncompatibleException; the real provider implements
    /// them.
    /// </summary>
    public class FbProviderServices : DbProviderServices
    {
        public const string ProviderInvariantName = "FirebirdSql.Data.FirebirdClient";

        public static readonly FbProviderServices Instance = new FbProviderServices();

        // Built on first use: the manifest reads EF's configuration, which is not ready while a DbConfiguration is being built.
        static FbProviderManifest manifest;

        protected override string GetDbProviderManifestToken(DbConnection connection) => "3";

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => manifest ?? (manifest = new FbProviderManifest());

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new FbCommand();
            var generator = new FbSqlGenerator();
            command.CommandText = generator.Generate(commandTree);
            foreach (var p in commandTree.Parameters)
                command.Parameters.Add(CreateParameter(p.Key, p.Value, null));
            foreach (var p in generator.Parameters)
                command.Parameters.Add(CreateParameter(p.Item1, p.Item2, p.Item3));
            return CreateCommandDefinition(command);
        }

        static FbParameter CreateParameter(string name, TypeUsage type, object value)
        {
            var p = new FbParameter { ParameterName = name, Value = value ?? DBNull.Value };
            switch (((PrimitiveType)type.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: p.DbType = DbType.Boolean; break;
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: p.DbType = DbType.Int16; break;
                case PrimitiveTypeKind.Int32: p.DbType = DbType.Int32; break;
                case PrimitiveTypeKind.Int64: p.DbType = DbType.Int64; break;
                case PrimitiveTypeKind.Single: p.DbType = DbType.Single; break;
                case PrimitiveTypeKind.Double: p.DbType = DbType.Double; break;
                case PrimitiveTypeKind.Decimal: p.DbType = DbType.Decimal; break;
                case PrimitiveTypeKind.DateTime: p.DbType = type.EdmType.Name == "date" ? DbType.Date : DbType.DateTime; break;
                case PrimitiveTypeKind.Time: p.DbType = DbType.Time; break;
                case PrimitiveTypeKind.Guid: p.DbType = DbType.Guid; break;
                case PrimitiveTypeKind.Binary: p.DbType = DbType.Binary; break;
                case PrimitiveTypeKind.String: p.DbType = DbType.String; break;
            }
            return p;
        }
    }
}
