/*
 * Pairs a name string with X and Y axis floats, all assembly-internal.
 */
namespace TouchControlsKit
{
	public struct ControllerData
	{
		internal string myName;
		internal float axisX;
		internal float axisY;
	}
}
