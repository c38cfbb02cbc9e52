// Stand-in for Touch Controls Kit's joystick (TouchControlsKit): no touch input, only its axes, which
// SmoothReturnRun eases back to zero over a few frames.
using System;
using System.Collections;
using UnityEngine;

namespace TouchControlsKit
{
	public class TCKJoystick : MonoBehaviour
	{
		public float axisX, axisY;

		public IEnumerator SmoothReturnRun()
		{
			while (axisX != 0 || axisY != 0)
			{
				axisX = Math.Abs(axisX) < 0.25f ? 0 : axisX - Math.Sign(axisX) * 0.25f;
				axisY = Math.Abs(axisY) < 0.25f ? 0 : axisY - Math.Sign(axisY) * 0.25f;
				yield return null;
			}
		}
	}
}
