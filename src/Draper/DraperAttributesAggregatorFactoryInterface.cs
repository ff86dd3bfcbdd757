/*
 * Creates a new attributes aggregator through one parameterless method.
 */
namespace BravoNor.Draper
{
	public interface DraperAttributesAggregatorFactoryInterface
	{
		DraperAttributesAggregatorInterface CreateAggregator();

	}
}
