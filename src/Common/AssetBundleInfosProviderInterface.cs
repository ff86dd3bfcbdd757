/*
 * Returns asset bundle infos as an IEnumerable, so callers should not assume a known count or a
 * repeatable enumeration.
 */
using System.Collections.Generic;

namespace BravoNor.Common
{
	public interface AssetBundleInfosProviderInterface
	{
		IEnumerable<AssetBundleInfo> GetAssetBundleInfos();
	}
}
