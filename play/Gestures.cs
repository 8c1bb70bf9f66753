using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's gestures, one a line: tap NAME, drag NAME onto NAME, rub NAME on NAME COUNT,
/// swipe left|right, back, wait SECONDS, look. Parts are named by their names.
/// </summary>
public static class Gestures
{
	/// <summary>Does the gesture; returns what the player should be told when it could not be done.</summary>
	public static string Do(string line)
	{
		string[] w = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
			case "tap" when w.Length == 2:
				GameObject part = Host.Find(w[1]);
				if (part == null)
					return "no " + w[1] + " here";
				return Host.Tap(part) ? null : w[1] + " does not respond";
			case "drag" when w.Length == 4 && w[2] == "onto":
			case "rub" when w.Length == 5 && w[2] == "on":
				GameObject a = Host.Find(w[1]), b = Host.Find(w[3]);
				if (a == null || b == null)
					return "no " + (a == null ? w[1] : w[3]) + " here";
				int frames = w[0] == "rub" ? int.Parse(w[4]) : 0;
				return Host.Drag(a, b, frames) ? null : w[1] + " does not move";
			case "swipe" when w.Length == 2 && (w[1] == "left" || w[1] == "right"):
				Host.Swipe(w[1] == "right");
				return null;
			case "back":
				Host.Back();
				return null;
			case "wait" when w.Length == 2:
				Host.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				return null;
			case "look":
				return "tap: " + string.Join(", ", Host.Tappable().Distinct()) + "\n  drag: " + string.Join(", ", Host.Draggable().Distinct());
		}
		return "gestures: tap NAME, drag NAME onto NAME, rub NAME on NAME COUNT, swipe left|right, back, wait SECONDS, look";
	}
}
