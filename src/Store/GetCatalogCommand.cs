/*
 * Requests the catalog from the catalog service and releases the command when the callback runs,
 * whatever its success flag or result.
 */
using BravoNor.Application;
using ValidationAndParsing;

namespace BravoNor.Store
{
    public class GetCatalogCommand : HeroesCommand
    {
		[Inject]
		public CatalogService CatalogService { private get; set; }

        public override void Execute()
        {
            CatalogService.GetCatalog((success, catalog) => { this.Release(); });
        }
    }
}
