/*
 * Keys that tell the catalog and platform default prefixes JSON service injections apart.
 */
namespace ValidationAndParsing
{
    public enum JsonCatalogServiceNamedInjection
    {
        Catalog,
        PlatformDefaultPrefixes
    }
}
