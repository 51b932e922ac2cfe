// Stand-in for SipPrefControlExample.SIPPref, the handheld's soft-keyboard preference
// helper. There is no soft keyboard here, so Enable does nothing.
using System.Windows.Forms;

namespace SipPrefControlExample
{
	public class SIPPref
	{
		public static void Enable(Control control)
		{
		}
	}
}
