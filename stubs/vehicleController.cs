// Stand-in for the car physics script: it drives nothing; the stage scripts only cut its power.
using UnityEngine;

public class vehicleController : MonoBehaviour
{
	public float horsepower;
}
