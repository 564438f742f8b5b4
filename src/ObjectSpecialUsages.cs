/*
 * Flag set of special object usages; Any is -1, setting every bit.
 */
using System;

namespace TaltaBex
{
	[Flags]
	public enum ObjectSpecialUsages
	{
		Any = -1,
		None = 0,
		DefaultSetting = 1,
		PluginOverride = 2,
	}
}
