/*
 * Exposes the integer operation code that a piece of metadata describes.
 */
namespace WebMon.AgentListener
{
	public interface IOperationCodeMetadata
	{
		int OperationCode { get; }
	}
}
