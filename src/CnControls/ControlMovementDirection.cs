/*
 * Flags for which movement axes a control allows; Both combines both bits.
 */
using System;
using UnityEngine;

namespace CnControls
{
	[Flags]
	public enum ControlMovementDirection
	{
		Horizontal = 0x01,
		Vertical   = 0x02,
		Both       = Horizontal | Vertical
	}
}
