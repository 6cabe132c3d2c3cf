/*
 * Wires an engine to a speedometer UI on the same GameObject: Start loads one fixed UI template,
 * then each frame copies speed in kilometres, RPM and gear text into the UI.
 */
using UnityEngine;

using RacingGameKit;
using RacingGameKit.RGKCar;

[AddComponentMenu("")]
public class SpeedometerUIVehicleConnector : MonoBehaviour
{
    private SpeedometerUI          oSpeedometerUI;
    private RGKCar_Engine          oEngine;

    void Start()
    {
        oSpeedometerUI = GetComponent<SpeedometerUI>();
        oSpeedometerUI.LoadUITemplate	("AbbathLike_2.xml");
        oEngine			= GetComponent<RGKCar_Engine>();
    }
                
    void Update ()
    {
        // With no engine component, the UI keeps its current values.
        if (oEngine != null)
        {
            oSpeedometerUI.Speed	= oEngine.SpeedAsKM;
            oSpeedometerUI.RPM	    = oEngine.RPM;
            oSpeedometerUI.Gear     = oEngine.Gear.ToString();
        }
    }
}
