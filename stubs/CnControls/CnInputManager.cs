// Stand-in for the CnControls virtual joystick: the value of each axis, 0 when untouched; SetAxis is
// the touch device moving the stick.
using System.Collections.Generic;

namespace CnControls {
	public static class CnInputManager {
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static float GetAxis (string axisName) {
			float value;
			return axes.TryGetValue (axisName, out value) ? value : 0;
		}

		public static void SetAxis (string axisName, float value) {
			axes [axisName] = value;
		}
	}
}
