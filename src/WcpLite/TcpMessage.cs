/*
 * Names the kinds of TCP message. UPDATE is the only one.
 */
namespace WcpLite
{
	public enum TcpMessage
	{
		UPDATE
	}
}
