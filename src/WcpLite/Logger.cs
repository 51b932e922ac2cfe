/*
 * Writes one message to error.txt, replacing its earlier contents.
 */
namespace WcpLite
{
	class Logger
	{
		public static void error(string message)
		{
			System.IO.TextWriter file = new System.IO.StreamWriter(WcpConstants.PATH +"\\error.txt");
			file.WriteLine(message);
			file.Close();
		}
	}
}
