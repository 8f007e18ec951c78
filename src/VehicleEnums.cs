/*
 * Enumerations for drive layout, flare sign, vehicle kind, speed unit and trigger side.
 */
using UnityEngine;

public enum CarDriveType
{
	FrontWheelDrive,
	RearWheelDrive,
	FourWheelDrive
}

public enum FlareType{Negative,Positive};

public enum VehicleType{Car,Bus,Truck};
public enum SpeedType{MPH,KPH};
	
public enum TriggerType{Front,Back};
