/*
 * Each update passes every current touch to the FingerControlSystem, and clears its touches on any
 * frame with none.
 */
using UnityEngine;

namespace GarbeRix
{
	public class TouchInputMobileSystem : IUpdatable
	{
		private readonly FingerControlSystem _system;
		public TouchInputMobileSystem(FingerControlSystem fingerControlSystem)
		{
			_system = fingerControlSystem;
		}

		public void UpdateTime(float delta)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				_system.AnalyzeTouch(Input.GetTouch(i));
			}

			if (Input.touchCount == 0)
			{
				_system.ClearTouches();
			}
		}
	}
}
