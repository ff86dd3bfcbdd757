/*
 * Serves the catalog through CatalogHolder and fills the holder on the first successful load.
 * GetCatalog answers at once when the holder already has a catalog. Otherwise it loads the catalog
 * file, then the prefixes file, parses both with Parse, and stores the result before calling back.
 * Any failed load or parse reports false with a null catalog and stores nothing.
 */
using System;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Data;

namespace ValidationAndParsing
{
    /// <summary>
    /// Loads the catalog and the platforms' default SKU prefixes from the JSON files named by
    /// injection, once; later calls get the loaded catalog. A failed load is tried again on the
    /// next call.
    /// </summary>
    public class JsonCatalogService : CatalogService
    {
        /// <summary>
        /// Shape of the catalog JSON: the SKU and product lists handed to the Catalog constructor.
        /// </summary>
        private class CatalogData
        {
            public List<Sku> Skus = new List<Sku>();
            public List<Product> Products = new List<Product>();
        }

        [Inject(JsonCatalogServiceNamedInjection.Catalog)]
        public string CatalogPath { private get; set; }

        [Inject(JsonCatalogServiceNamedInjection.PlatformDefaultPrefixes)]
        public string PlatformDefaultPrefixesPath { private get; set; }

        [Inject]
        public StringLoader StringLoader { private get; set; }

        [Inject]
        public JsonClassDeserializationWrapper JsonSerializer { private get; set; }

        [Inject]
        public CatalogHolder CatalogHolder { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        public void GetCatalog(Action<bool, Catalog> onCompletion)
        {
            if (CatalogHolder.GetCatalog() != null)
            {
                onCompletion(true, CatalogHolder.GetCatalog());
                return;
            }
            // The prefixes file is requested inside the catalog callback, so it is loaded even
            // when the catalog load failed; both results are checked together below.
            StringLoader.LoadAsync(CatalogPath, (catalogLoaded, catalogJson) =>
                StringLoader.LoadAsync(PlatformDefaultPrefixesPath, (prefixesLoaded, prefixesJson) =>
                {
                    // Parse is skipped unless both loads succeeded, so a failed load and a failed
                    // parse take the same error path.
                    Catalog catalog = catalogLoaded && prefixesLoaded ? Parse(catalogJson, prefixesJson) : null;
                    if (catalog == null)
                    {
                        Logger.LogError(LogChannels.MTX, "[JsonCatalogService] Could not load the catalog from " + CatalogPath + " and " + PlatformDefaultPrefixesPath);
                        onCompletion(false, null);
                        return;
                    }
                    CatalogHolder.SetCatalog(catalog);
                    onCompletion(true, catalog);
                }));
        }

        private Catalog Parse(string catalogJson, string prefixesJson)
        {
            try
            {
                var data = JsonSerializer.Deserialize<CatalogData>(catalogJson);
                var prefixes = JsonSerializer.Deserialize<Dictionary<string, string>>(prefixesJson);
                // A null result from either deserialization gives null instead of a catalog.
                // Exceptions from deserializing or from building the catalog are logged below and
                // also give null.
                return data == null || prefixes == null ? null : new Catalog(data.Skus, data.Products, prefixes);
            }
            catch (Exception e)
            {
                Logger.LogError(LogChannels.MTX, "[JsonCatalogService] " + e.Message);
                return null;
            }
        }
    }
}
