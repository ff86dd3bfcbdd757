/*
 * Requires each request to report its own kind through one parameterless method that returns an
 * AutomationRequestType.
 */
namespace BravoNor.AutomationServer {
	public interface AutomationRequest
	{
		AutomationRequestType GetRequestType();
	}
}
