using UnityEngine;

using RacingGameKit;
using RacingGameKit.RGKCar;

[AddComponentMenu("")]
public class SpeedometerUIVehicleConnector : MonoBehaviour
{
    private SpeedometerUI          oSpeedometerIU;
    private RGKCar_Engine          oEngine;

    void Start()
    {
        // SpeedometerUI must be on this same GameObject.
        oSpeedometerIU = GetComponent<SpeedometerUI>();
        oSpeedometerIU.LoadUITeemplate	("AbbathLike_2.xml");
        oEngine			= GetComponent<RGKCar_Engine>();
    }
                
    void Update ()
    {
        // Without an engine on this GameObject, the speedometer is never fed.
        if (oEngine != null)
        {
            oSpeedometerIU.Speed	= oEngine.SpeedAsKM;
            oSpeedometerIU.RPM	    = oEngine.RPM;
            oSpeedometerIU.Gear     = oEngine.Gear.ToString();
        }
    }
}
