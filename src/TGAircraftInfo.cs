/*
 * Holds an aircraft's catalogue and inventory settings as public fields with no logic of its own;
 * other components, such as SetLivery, read them.
 */
using UnityEngine;
using static TGAircraftBuilder;

/// <summary>
/// Catalogue and inventory data per aircraft. Weights and speeds are display strings, not numbers.
/// </summary>
public class TGAircraftInfo : MonoBehaviour
{
    public string aircraftName;
    public string prefabName;
	/// <summary>
	/// SetLivery lower-cases this for bundle names and upper-cases it for material names, so its
	/// case does not matter.
	/// </summary>
	public string family;
    public string[] liveryAirlines;
    public string[] liveryCargo;
    public bool isCargoAirplane = false;
	/// <summary>
	/// SetLivery uses the rc folder for RemoteControl, helicopter for Helicopter, and airplane for
	/// any other value.
	/// </summary>
	public AircraftPadrao aircraftType;
	public bool haveGear = false;
	public bool haveSpoiler = false;
	public bool haveFlaps = false;
	
	public Transform posWheelFront;
	public Transform posWheelLeft;
	public Transform posWheelRight;
	
	//Inventario
	public float aircraftSize = 0;
	public float aircraftSizeWings = 0;
	public int engineTypeImage = 0;
	public string emptyWeight;
	public string maximumWeight;
	public string crusinSpeed;
	public string maximuSpeed;
	public string engineInfos;
	
	public string materialCabine;
	public string materialCabineOpacity;
	
	public bool haveSky;
	
	
	
	
}
