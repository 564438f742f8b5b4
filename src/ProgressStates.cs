/*
 * Display states for a progress indicator: show, marquee, progress, hide.
 */
using System;

namespace TaltaBex
{
	public enum ProgressStates
	{
		Show,
		Marquee,
		Progress,
		Hide
	}
}
