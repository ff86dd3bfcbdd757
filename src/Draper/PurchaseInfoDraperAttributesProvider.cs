/*
 * Builds purchase-based attributes as strings in one new dictionary: a purchase count for each
 * catalog product, whole days since the last cash purchase, and total cash spent in cents.
 * GetAttributes runs three adders in turn, and each writes into the same dictionary.
 */
using System;
using System.Collections.Generic;
using ValidationAndParsing;
using BravoNor.Purchasing;

namespace BravoNor.Draper
{
	public class PurchaseInfoDraperAttributesProvider: DraperAttributesProviderInterface
	{
		private const string PURCHASE_ATTRIBUTE_KEY_PREFIX = "Purch_";

		[Inject]
		public CatalogHolder CatalogHolder { private get; set; }

		[Inject]
		public PurchaseInfoProvider PurchaseInfoProvider { private get; set; }

		public virtual Dictionary<string, string> GetAttributes()
		{
			Dictionary<string, string> attributes = new Dictionary<string, string>();

			AddProductPurchaseCountAttributes(attributes);
			AddDaysSinceLastCashPurchase(attributes);
			AddTotalCashSpent(attributes);

			return attributes;
		}

		private void AddProductPurchaseCountAttributes(Dictionary<string, string> attributes)
		{
			ValidationAndParsing.Catalog catalog = CatalogHolder.GetCatalog();
			// With no catalog the per-product keys are skipped, but the purchase-date and spend
			// keys are still added.
			if (catalog == null)
			{
				return;
			}

			IList<Product> products = catalog.GetProducts();

			foreach (Product product in products)
			{
				string productId = product.Id;

				// The prefix keeps product keys apart from the fixed keys. A product id repeated
				// in the catalog would make Add throw.
				string attributeKey = PURCHASE_ATTRIBUTE_KEY_PREFIX + productId;
				string attributeValue = GetPurchaseCountForProductAttribute(productId);
				attributes.Add(attributeKey, attributeValue);
			}
		}

		private string GetPurchaseCountForProductAttribute(string productId)
		{
			int purchaseCountForProduct = PurchaseInfoProvider.PurchaseCountForProduct(productId);

			return purchaseCountForProduct.ToString();
		}

		private void AddDaysSinceLastCashPurchase(Dictionary<string, string> attributes)
		{
			DateTime? lastCashPurchaseDateTime = PurchaseInfoProvider.GetLastCashPurchaseDateTime();
			// A player who never bought anything gets "0". Otherwise the days are truncated and
			// one is added, so a purchase 36 hours ago is 1.5 days, truncated to 1 and reported as
			// "2".
			string daysSinceLastCashPurchase = lastCashPurchaseDateTime.HasValue ? ((int)DateTime.UtcNow.Subtract(lastCashPurchaseDateTime.Value).TotalDays + 1).ToString() : "0";

			attributes.Add("LstPrchDays", daysSinceLastCashPurchase);
		}

		private void AddTotalCashSpent(Dictionary<string, string> attributes)
		{
			attributes.Add("TotSpent", PurchaseInfoProvider.GetTotalCashSpendInCents().ToString());
		}
	}
}
