using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.SQLite.EF6;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace PrintAdminDb
{
    /// <summary>
    /// The stand-in for the product's SQL Server database: SQLite's provider manifest with one more
    /// store type, <c>time</c>, for the EDM type Time.
    /// </summary>
    public class SQLiteTimeProviderManifest : DbXmlEnabledProviderManifest
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inner">SQLite's own manifest.</param>
        public SQLiteTimeProviderManifest(DbProviderManifest inner)
            : base(ReadManifest())
        {
            this.Inner = inner;
        }

        /// <summary>
        /// Gets SQLite's own manifest.
        /// </summary>
        public DbProviderManifest Inner { get; private set; }

        /// <summary>
        /// Gets the EDM type of a store type.
        /// </summary>
        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            return storeType.EdmType.Name == "time"
                ? TypeUsage.CreateTimeTypeUsage(PrimitiveType.GetEdmPrimitiveType(PrimitiveTypeKind.Time), null)
                : this.Inner.GetEdmType(storeType);
        }

        /// <summary>
        /// Gets the store type of an EDM type.
        /// </summary>
        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var primitive = edmType.EdmType as PrimitiveType;
            return primitive != null && primitive.PrimitiveTypeKind == PrimitiveTypeKind.Time
                ? TypeUsage.CreateDefaultTypeUsage(this.GetStoreTypes().Single(x => x.Name == "time"))
                : this.Inner.GetStoreType(edmType);
        }

        /// <summary>
        /// Gets SQLite's provider information.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType)
        {
            return this.Inner.GetInformation(informationType);
        }

        /// <summary>
        /// Reads SQLite's manifest and adds the <c>time</c> type to it.
        /// </summary>
        private static XmlReader ReadManifest()
        {
            var document = XDocument.Load(typeof(SQLiteProviderFactory).Assembly.GetManifestResourceStream(
                "System.Data.SQLite.SQLiteProviderServices.ProviderManifest.xml"));
            var types = document.Root.Elements().Single(x => x.Name.LocalName == "Types");
            types.Add(new XElement(
                types.Name.Namespace + "Type",
                new XAttribute("Name", "time"),
                new XAttribute("PrimitiveTypeKind", "Time"),
                new XElement(
                    types.Name.Namespace + "FacetDescriptions",
                    new XElement(
                        types.Name.Namespace + "Precision",
                        new XAttribute("Minimum", 0),
                        new XAttribute("Maximum", 7),
                        new XAttribute("DefaultValue", 7),
                        new XAttribute("Constant", false)))));
            return document.CreateReader();
        }
    }
}
