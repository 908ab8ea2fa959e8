/*
 * Enumerates how a dialog window ended: confirmed, cancelled, or closed.
 */
namespace InGameUI
{
	public enum DialogWindowResult
	{
		Confirm,
		Cancel,
		Close
	}
}
