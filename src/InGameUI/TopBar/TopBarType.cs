/*
 * Bit flags for top-bar elements, so PetState | ARButton combines to 3.
 */
using System;

namespace InGameUI.TopBar
{
	[Flags]
	public enum TopBarType
	{
		None = 0,
		PetState = 1,
		ARButton = 2
	}
}
