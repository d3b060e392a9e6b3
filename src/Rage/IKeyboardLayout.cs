/*
 * Turns a key and its Shift, Ctrl and Alt states into text.
 */
using System.Windows.Forms;

namespace Rage
{
	public interface IKeyboardLayout
	{
		string ParseSpecialKey(Keys key, bool shift, bool ctrl, bool alt);
	}
}
