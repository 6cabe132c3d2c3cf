// Stand-in for the racing kit's car engine: its readings, set by the player.
using UnityEngine;

namespace RacingGameKit.RGKCar
{
	public class RGKCar_Engine : MonoBehaviour
	{
		public float SpeedAsKM, RPM;
		public int Gear;
	}
}
