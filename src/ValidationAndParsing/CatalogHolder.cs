namespace ValidationAndParsing
{
    /// <summary>
    /// Keeps the last catalog the catalog service loaded; null until one is loaded.
    /// </summary>
    public class CatalogHolder
    {
        private Catalog Catalog;

        public virtual Catalog GetCatalog()
        {
            return Catalog;
        }

        public virtual void SetCatalog(Catalog catalog)
        {
            Catalog = catalog;
        }
    }
}
