// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the handheld's soft keyboard
// (.NET Compact Framework). There is no soft keyboard here: it only keeps Enabled,
// raising EnabledChanged when it changes, and reports the keyboard's Bounds.
using System;
using System.ComponentModel;
using System.Drawing;

namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel : Component
	{
		private bool enabled;

		public event EventHandler EnabledChanged;

		public bool Enabled
		{
			get { return enabled; }
			set
			{
				if (enabled == value) return;
				enabled = value;
				if (EnabledChanged != null) EnabledChanged(this, EventArgs.Empty);
			}
		}

		public Rectangle Bounds
		{
			get { return new Rectangle(0, 0, 240, 80); }
		}
	}
}
