/*
 * Loads the places of the speed, RPM and gear readouts from an XML template and draws the three
 * values at each OnGUI call, scaled from the 1280 x 760 layout to the screen. Until LoadUITemplate
 * runs, all three rectangles are empty at the origin.
 */
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// Draws the car's speed, RPM and gear where the speedometer template places them on the
/// 1280 x 760 layout.
/// </summary>
public class SpeedometerUI : MonoBehaviour
{
	public float Speed;
	public float RPM;
	public string Gear = string.Empty;

	private Rect speedRect;
	private Rect rpmRect;
	private Rect gearRect;

	public void LoadUITemplate(string file)
	{
		XmlDocument template = new XmlDocument();
		template.LoadXml(new SpeedometerUIHelper().ReadXMLFile("Resources", file));
		speedRect = readRect(template, "Speed");
		rpmRect = readRect(template, "RPM");
		gearRect = readRect(template, "Gear");
	}

	private Rect readRect(XmlDocument template, string readout)
	{
		XmlElement place = template.DocumentElement[readout];
		return new Rect(readValue(place, "x"), readValue(place, "y"), readValue(place, "width"), readValue(place, "height"));
	}

	private float readValue(XmlElement place, string attribute)
	{
		// The invariant culture makes "12.5" read the same on any locale; a missing attribute
		// gives an empty string, which float.Parse rejects.
		return float.Parse(place.GetAttribute(attribute), CultureInfo.InvariantCulture);
	}

	void OnGUI()
	{
		// Casting before dividing keeps the fraction: a 640 x 380 screen gives (0.5, 0.5), so a
		// readout at (100, 40, 200, 60) draws at (50, 20, 100, 30).
		Vector3 resizeFactor = new Vector3((float)Screen.width/1280,(float)Screen.height/760,1);
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0), resizeFactor);

		GUI.Label(speedRect, Speed.ToString("0") + " km/h");
		GUI.Label(rpmRect, RPM.ToString("0") + " rpm");
		GUI.Label(gearRect, Gear);
	}
}
