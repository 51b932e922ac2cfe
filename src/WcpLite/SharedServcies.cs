/*
 * Keeps one TcpWorker, made once, and hands the same instance to every caller.
 */
namespace WcpLite
{
	class SharedServcies
	{
		private static TcpWorker worker = new TcpWorker();

		public static TcpWorker getWorker()
		{
			return worker;
		}
	}
}
