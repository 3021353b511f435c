// Stand-in for Unity's UI (UnityEngine.UI), not Unity: the values the scripts set on a text and a slider.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Slider : Behaviour
	{
		float v;

		public float minValue, maxValue = 1f;

		public float value { get => v; set => v = Math.Clamp(value, minValue, maxValue); }
	}
}
