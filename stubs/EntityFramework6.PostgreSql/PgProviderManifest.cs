// Stands in for an Entity Framework 6 PostgreSQL provider, which is not available here; written for this project.
// The provider manifest: the PostgreSQL store types and how they map to and from EDM primitive types.
using System;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Xml;

namespace EntityFramework6.PostgreSql
{
    public sealed class PgProviderManifest : DbXmlEnabledProviderManifest
    {
        private const string ManifestXml = @"<ProviderManifest Namespace=""PostgreSql"" xmlns=""http://schemas.microsoft.com/ado/2006/04/edm/providermanifest"">
  <Types>
    <Type Name=""integer"" PrimitiveTypeKind=""Int32"" />
    <Type Name=""bigint"" PrimitiveTypeKind=""Int64"" />
    <Type Name=""smallint"" PrimitiveTypeKind=""Int16"" />
    <Type Name=""boolean"" PrimitiveTypeKind=""Boolean"" />
    <Type Name=""numeric"" PrimitiveTypeKind=""Decimal"">
      <FacetDescriptions>
        <Precision Minimum=""1"" Maximum=""1000"" DefaultValue=""18"" Constant=""false"" />
        <Scale Minimum=""0"" Maximum=""1000"" DefaultValue=""4"" Constant=""false"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""double precision"" PrimitiveTypeKind=""Double"" />
    <Type Name=""real"" PrimitiveTypeKind=""Single"" />
    <Type Name=""text"" PrimitiveTypeKind=""String"">
      <FacetDescriptions>
        <MaxLength DefaultValue=""1073741823"" Constant=""true"" />
        <Unicode DefaultValue=""true"" Constant=""true"" />
        <FixedLength DefaultValue=""false"" Constant=""true"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""varchar"" PrimitiveTypeKind=""String"">
      <FacetDescriptions>
        <MaxLength Minimum=""1"" Maximum=""10485760"" DefaultValue=""10485760"" Constant=""false"" />
        <Unicode DefaultValue=""true"" Constant=""true"" />
        <FixedLength DefaultValue=""false"" Constant=""true"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""timestamp"" PrimitiveTypeKind=""DateTime"">
      <FacetDescriptions>
        <Precision Minimum=""0"" Maximum=""6"" DefaultValue=""6"" Constant=""false"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""date"" PrimitiveTypeKind=""DateTime"">
      <FacetDescriptions>
        <Precision DefaultValue=""0"" Constant=""true"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""timestamptz"" PrimitiveTypeKind=""DateTimeOffset"">
      <FacetDescriptions>
        <Precision Minimum=""0"" Maximum=""6"" DefaultValue=""6"" Constant=""false"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""time"" PrimitiveTypeKind=""Time"">
      <FacetDescriptions>
        <Precision Minimum=""0"" Maximum=""6"" DefaultValue=""6"" Constant=""false"" />
      </FacetDescriptions>
    </Type>
    <Type Name=""uuid"" PrimitiveTypeKind=""Guid"" />
    <Type Name=""bytea"" PrimitiveTypeKind=""Binary"">
      <FacetDescriptions>
        <MaxLength DefaultValue=""1073741823"" Constant=""true"" />
        <FixedLength DefaultValue=""false"" Constant=""true"" />
      </FacetDescriptions>
    </Type>
  </Types>
</ProviderManifest>";

        public PgProviderManifest(string manifestToken)
            : base(XmlReader.Create(new StringReader(ManifestXml)))
        {
            Token = manifestToken;
        }

        public string Token { get; }

        /// <summary>
        /// Throws for every information type. The Npgsql EF6 provider's manifest returns its store
        /// schema definition and mapping XML here instead.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType)
        {
            throw new ProviderIncompatibleException("The PostgreSQL provider does not supply " + informationType + ".");
        }

        public override bool SupportsInExpression() => true;

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = '\\';
            return true;
        }

        public override string EscapeLikeArgument(string argument)
        {
            return argument.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            string name = storeType.EdmType.Name;
            PrimitiveType store;
            if (!StoreTypeNameToEdmPrimitiveType.TryGetValue(name, out store))
                throw new ArgumentException("Unknown PostgreSQL store type '" + name + "'.");
            PrimitiveType edm = PrimitiveType.GetEdmPrimitiveType(store.PrimitiveTypeKind);
            switch (name)
            {
                case "text":
                    return TypeUsage.CreateStringTypeUsage(edm, true, false);
                case "varchar":
                    int? max = Facet<int?>(storeType, MaxLengthFacetName);
                    return max.HasValue
                        ? TypeUsage.CreateStringTypeUsage(edm, true, false, max.Value)
                        : TypeUsage.CreateStringTypeUsage(edm, true, false);
                case "bytea":
                    return TypeUsage.CreateBinaryTypeUsage(edm, false);
                case "numeric":
                    byte? p = Facet<byte?>(storeType, PrecisionFacetName), s = Facet<byte?>(storeType, ScaleFacetName);
                    return p.HasValue && s.HasValue
                        ? TypeUsage.CreateDecimalTypeUsage(edm, p.Value, s.Value)
                        : TypeUsage.CreateDecimalTypeUsage(edm);
                case "timestamp":
                case "date":
                    return TypeUsage.CreateDateTimeTypeUsage(edm, Facet<byte?>(storeType, PrecisionFacetName));
                case "timestamptz":
                    return TypeUsage.CreateDateTimeOffsetTypeUsage(edm, Facet<byte?>(storeType, PrecisionFacetName));
                case "time":
                    return TypeUsage.CreateTimeTypeUsage(edm, Facet<byte?>(storeType, PrecisionFacetName));
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var primitive = edmType.EdmType as PrimitiveType;
            if (primitive == null)
                throw new ArgumentException("The PostgreSQL provider maps only primitive types, not " + edmType.EdmType.FullName + ".");
            switch (primitive.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String:
                    {
                        Facet f;
                        bool bounded = edmType.Facets.TryGetValue(MaxLengthFacetName, false, out f)
                            && f.Value != null && !f.IsUnbounded && f.Value is int;
                        return bounded
                            ? TypeUsage.CreateStringTypeUsage(Store("varchar"), true, false, (int)f.Value)
                            : TypeUsage.CreateStringTypeUsage(Store("text"), true, false);
                    }
                case PrimitiveTypeKind.Decimal:
                    {
                        byte? p = Facet<byte?>(edmType, PrecisionFacetName), s = Facet<byte?>(edmType, ScaleFacetName);
                        return TypeUsage.CreateDecimalTypeUsage(Store("numeric"), p ?? 18, s ?? 4);
                    }
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDateTimeTypeUsage(Store("timestamp"), Facet<byte?>(edmType, PrecisionFacetName));
                case PrimitiveTypeKind.DateTimeOffset:
                    return TypeUsage.CreateDateTimeOffsetTypeUsage(Store("timestamptz"), Facet<byte?>(edmType, PrecisionFacetName));
                case PrimitiveTypeKind.Time:
                    return TypeUsage.CreateTimeTypeUsage(Store("time"), Facet<byte?>(edmType, PrecisionFacetName));
                case PrimitiveTypeKind.Binary:
                    return TypeUsage.CreateBinaryTypeUsage(Store("bytea"), false);
                default:
                    return TypeUsage.CreateDefaultTypeUsage(Store(StoreTypeName(primitive.PrimitiveTypeKind)));
            }
        }

        internal static string StoreTypeName(PrimitiveTypeKind kind)
        {
            switch (kind)
            {
                case PrimitiveTypeKind.Boolean: return "boolean";
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return "smallint";
                case PrimitiveTypeKind.Int32: return "integer";
                case PrimitiveTypeKind.Int64: return "bigint";
                case PrimitiveTypeKind.Decimal: return "numeric";
                case PrimitiveTypeKind.Double: return "double precision";
                case PrimitiveTypeKind.Single: return "real";
                case PrimitiveTypeKind.String: return "text";
                case PrimitiveTypeKind.DateTime: return "timestamp";
                case PrimitiveTypeKind.DateTimeOffset: return "timestamptz";
                case PrimitiveTypeKind.Time: return "time";
                case PrimitiveTypeKind.Guid: return "uuid";
                case PrimitiveTypeKind.Binary: return "bytea";
                default: throw new NotSupportedException("The PostgreSQL provider has no store type for " + kind + ".");
            }
        }

        private PrimitiveType Store(string name) => StoreTypeNameToStorePrimitiveType[name];

        private static T Facet<T>(TypeUsage type, string name)
        {
            Facet f;
            if (type.Facets.TryGetValue(name, false, out f) && f.Value != null && !f.IsUnbounded && f.Value is T)
                return (T)f.Value;
            return default(T);
        }
    }
}
