/*
 * Maps won and lost flags to a nullable currency source, so null is a possible answer.
 */
using System;

namespace BravoNor.CopernicusEvents {
	public interface IEndGameGameCurrencySourceDecider
	{
		Nullable<CopernicusGameCurrencySource> GetGameCurrencySource(bool wasGameWon, bool wasGameLost);
	}
}
