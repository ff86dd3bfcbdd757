/*
 * Fetches a Catalog asynchronously and reports a bool and the catalog through a callback.
 */
using System;

namespace ValidationAndParsing
{
    public interface CatalogService
    {
        void GetCatalog(Action<bool, Catalog> onCompletion);
    }
}
