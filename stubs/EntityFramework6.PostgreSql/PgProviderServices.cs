// Stands in for an Entity Framework 6 PostgreSQL provider, which is not available here; written for this project.
// The provider services EF6 resolves for the invariant name "Npgsql": manifest, command definitions, parameters.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using Npgsql;
using NpgsqlTypes;

namespace EntityFramework6.PostgreSql
{
    public sealed class PgProviderServices : DbProviderServices
    {
        public const string ProviderInvariantName = "Npgsql";
        public const string DefaultManifestToken = "15";

        public static readonly PgProviderServices Instance = new PgProviderServices();

        private static readonly ConcurrentDictionary<string, PgProviderManifest> Manifests =
            new ConcurrentDictionary<string, PgProviderManifest>();

        private PgProviderServices()
        {
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // Returns the fixed token "15" without using the connection, whereas the Npgsql EF6
            // provider takes the token from the connection's server version.
            return DefaultManifestToken;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return Manifests.GetOrAdd(string.IsNullOrEmpty(manifestToken) ? DefaultManifestToken : manifestToken,
                token => new PgProviderManifest(token));
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            if (commandTree == null) throw new ArgumentNullException(nameof(commandTree));
            var command = new NpgsqlCommand();
            var parameters = new List<NpgsqlParameter>();
            command.CommandText = PgSqlGenerator.Generate(commandTree, parameters);
            command.CommandType = CommandType.Text;

            if (commandTree is DbQueryCommandTree)
            {
                foreach (KeyValuePair<string, TypeUsage> p in commandTree.Parameters)
                {
                    var parameter = new NpgsqlParameter { ParameterName = p.Key };
                    ApplyType(parameter, p.Value);
                    command.Parameters.Add(parameter);
                }
            }
            foreach (NpgsqlParameter p in parameters)
                command.Parameters.Add(p);

            return CreateCommandDefinition(command);
        }

        protected override void SetDbParameterValue(DbParameter parameter, TypeUsage parameterType, object value)
        {
            var npgsql = parameter as NpgsqlParameter;
            if (npgsql != null && parameterType != null)
                ApplyType(npgsql, parameterType);
            parameter.Value = value ?? DBNull.Value;
        }

        internal static void ApplyType(NpgsqlParameter parameter, TypeUsage type)
        {
            var primitive = type.EdmType as PrimitiveType;
            if (primitive == null) return;
            parameter.NpgsqlDbType = NpgsqlTypeOf(primitive.PrimitiveTypeKind);
        }

        internal static NpgsqlDbType NpgsqlTypeOf(PrimitiveTypeKind kind)
        {
            switch (kind)
            {
                case PrimitiveTypeKind.Boolean: return NpgsqlDbType.Boolean;
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return NpgsqlDbType.Smallint;
                case PrimitiveTypeKind.Int32: return NpgsqlDbType.Integer;
                case PrimitiveTypeKind.Int64: return NpgsqlDbType.Bigint;
                case PrimitiveTypeKind.Decimal: return NpgsqlDbType.Numeric;
                case PrimitiveTypeKind.Double: return NpgsqlDbType.Double;
                case PrimitiveTypeKind.Single: return NpgsqlDbType.Real;
                case PrimitiveTypeKind.String: return NpgsqlDbType.Text;
                case PrimitiveTypeKind.DateTime: return NpgsqlDbType.Timestamp;
                case PrimitiveTypeKind.DateTimeOffset: return NpgsqlDbType.TimestampTz;
                case PrimitiveTypeKind.Time: return NpgsqlDbType.Time;
                case PrimitiveTypeKind.Guid: return NpgsqlDbType.Uuid;
                case PrimitiveTypeKind.Binary: return NpgsqlDbType.Bytea;
                default: throw new NotSupportedException("The PostgreSQL provider has no parameter type for " + kind + ".");
            }
        }

        /// <summary>
        /// Creating, checking and deleting databases all throw in this stub, whereas the Npgsql EF6
        /// provider runs them against the server.
        /// </summary>
        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            throw new NotSupportedException("The PostgreSQL provider does not create databases; create the schema from SQL.");
        }

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            throw new NotSupportedException("The PostgreSQL provider does not script databases; create the schema from SQL.");
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            throw new NotSupportedException("The PostgreSQL provider does not check for databases; create the schema from SQL.");
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, Lazy<StoreItemCollection> storeItemCollection)
        {
            throw new NotSupportedException("The PostgreSQL provider does not check for databases; create the schema from SQL.");
        }

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            throw new NotSupportedException("The PostgreSQL provider does not delete databases.");
        }
    }
}
