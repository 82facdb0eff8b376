// Stand-in for the unavailable Entity Framework 6 provider for Firebird: the provider manifest (store types of Firebird 3).
using System;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Xml;

namespace EntityFramework.Firebird
{
    internal sealed class FbProviderManifest : DbXmlEnabledProviderManifest
    {
        internal const int MaxVarchar = 8191;

        const string Xml = @"<?xml version='1.0' encoding='utf-8'?>
<ProviderManifest Namespace='Firebird' xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'>
  <Types>
    <Type Name='boolean' PrimitiveTypeKind='Boolean' />
    <Type Name='smallint' PrimitiveTypeKind='Int16' />
    <Type Name='int' PrimitiveTypeKind='Int32' />
    <Type Name='integer' PrimitiveTypeKind='Int32' />
    <Type Name='bigint' PrimitiveTypeKind='Int64' />
    <Type Name='float' PrimitiveTypeKind='Single' />
    <Type Name='double' PrimitiveTypeKind='Double' />
    <Type Name='decimal' PrimitiveTypeKind='Decimal'><FacetDescriptions>
      <Precision Minimum='1' Maximum='18' DefaultValue='18' Constant='false' />
      <Scale Minimum='0' Maximum='18' DefaultValue='4' Constant='false' /></FacetDescriptions></Type>
    <Type Name='numeric' PrimitiveTypeKind='Decimal'><FacetDescriptions>
      <Precision Minimum='1' Maximum='18' DefaultValue='18' Constant='false' />
      <Scale Minimum='0' Maximum='18' DefaultValue='4' Constant='false' /></FacetDescriptions></Type>
    <Type Name='varchar' PrimitiveTypeKind='String'><FacetDescriptions>
      <MaxLength Minimum='1' Maximum='32765' DefaultValue='8191' Constant='false' />
      <Unicode DefaultValue='true' Constant='true' />
      <FixedLength DefaultValue='false' Constant='true' /></FacetDescriptions></Type>
    <Type Name='char' PrimitiveTypeKind='String'><FacetDescriptions>
      <MaxLength Minimum='1' Maximum='32767' DefaultValue='1' Constant='false' />
      <Unicode DefaultValue='true' Constant='true' />
      <FixedLength DefaultValue='true' Constant='true' /></FacetDescriptions></Type>
    <Type Name='blob sub_type text' PrimitiveTypeKind='String'><FacetDescriptions>
      <MaxLength DefaultValue='2147483647' Constant='true' />
      <Unicode DefaultValue='true' Constant='true' />
      <FixedLength DefaultValue='false' Constant='true' /></FacetDescriptions></Type>
    <Type Name='timestamp' PrimitiveTypeKind='DateTime'><FacetDescriptions><Precision DefaultValue='4' Constant='true' /></FacetDescriptions></Type>
    <Type Name='date' PrimitiveTypeKind='DateTime'><FacetDescriptions><Precision DefaultValue='4' Constant='true' /></FacetDescriptions></Type>
    <Type Name='time' PrimitiveTypeKind='Time'><FacetDescriptions><Precision DefaultValue='4' Constant='true' /></FacetDescriptions></Type>
    <Type Name='blob' PrimitiveTypeKind='Binary'><FacetDescriptions>
      <MaxLength DefaultValue='2147483647' Constant='true' />
      <FixedLength DefaultValue='false' Constant='true' /></FacetDescriptions></Type>
    <Type Name='guid' PrimitiveTypeKind='Guid' />
  </Types>
</ProviderManifest>";

        internal FbProviderManifest() : base(XmlReader.Create(new StringReader(Xml))) { }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var name = storeType.EdmType.Name.ToLowerInvariant();
            var edm = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            switch (name)
            {
                case "varchar":
                case "char":
                    return Facet(storeType, "MaxLength") is int n
                        ? TypeUsage.CreateStringTypeUsage(edm, true, name == "char", n)
                        : TypeUsage.CreateStringTypeUsage(edm, true, name == "char");
                case "blob sub_type text": return TypeUsage.CreateStringTypeUsage(edm, true, false);
                case "blob": return TypeUsage.CreateBinaryTypeUsage(edm, false);
                case "decimal":
                case "numeric":
                    return TypeUsage.CreateDecimalTypeUsage(edm, (byte)(Facet(storeType, "Precision") ?? (byte)18), (byte)(Facet(storeType, "Scale") ?? (byte)4));
                default: return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            PrimitiveType T(string name) => StoreTypeNameToStorePrimitiveType[name];
            switch (kind)
            {
                case PrimitiveTypeKind.Boolean: return TypeUsage.CreateDefaultTypeUsage(T("boolean"));
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return TypeUsage.CreateDefaultTypeUsage(T("smallint"));
                case PrimitiveTypeKind.Int32: return TypeUsage.CreateDefaultTypeUsage(T("int"));
                case PrimitiveTypeKind.Int64: return TypeUsage.CreateDefaultTypeUsage(T("bigint"));
                case PrimitiveTypeKind.Single: return TypeUsage.CreateDefaultTypeUsage(T("float"));
                case PrimitiveTypeKind.Double: return TypeUsage.CreateDefaultTypeUsage(T("double"));
                case PrimitiveTypeKind.Decimal:
                    return TypeUsage.CreateDecimalTypeUsage(T("decimal"), (byte)(Facet(edmType, "Precision") ?? (byte)18), (byte)(Facet(edmType, "Scale") ?? (byte)4));
                case PrimitiveTypeKind.DateTime: return TypeUsage.CreateDefaultTypeUsage(T("timestamp"));
                case PrimitiveTypeKind.Time: return TypeUsage.CreateDefaultTypeUsage(T("time"));
                case PrimitiveTypeKind.Guid: return TypeUsage.CreateDefaultTypeUsage(T("guid"));
                case PrimitiveTypeKind.Binary: return TypeUsage.CreateBinaryTypeUsage(T("blob"), false);
                case PrimitiveTypeKind.String:
                    var fixedLength = Facet(edmType, "FixedLength") is bool f && f;
                    if (Facet(edmType, "MaxLength") is int n && n <= 32765)
                        return TypeUsage.CreateStringTypeUsage(T(fixedLength ? "char" : "varchar"), true, fixedLength, n);
                    return TypeUsage.CreateStringTypeUsage(T("blob sub_type text"), true, false);
                default: throw new NotSupportedException("Firebird stand-in provider: no store type for " + kind);
            }
        }

        internal static object Facet(TypeUsage type, string name) =>
            type.Facets.TryGetValue(name, false, out var f) && f.Value != null && !f.IsUnbounded ? f.Value : null;

        public override bool SupportsInExpression() => true;

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = '~';
            return true;
        }

        public override string EscapeLikeArgument(string argument) =>
            argument.Replace("~", "~~").Replace("%", "~%").Replace("_", "~_");

        /// <summary>
        /// Every information type throws here, so EF cannot get the store schema definition or
        /// mapping through this manifest; the real Firebird provider returns that XML from its
        /// resources.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType) =>
            throw new NotSupportedException("Firebird stand-in provider: no " + informationType);
    }
}
