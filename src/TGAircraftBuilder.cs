/*
 * Declares inspector-editable settings (three prefabs, two directory strings, two flags, a hidden
 * texture list and a text asset) plus two enums, and performs no work of its own.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

/// <summary>
/// Runs in the editor as well as in play mode.
/// </summary>
[ExecuteInEditMode]
public class TGAircraftBuilder : MonoBehaviour {
	
	public enum AircraftPadrao {Cessna, Fighter, Jato, WW2, Helicopter, RemoteControl};
	public enum EngineType {MotorHelice2, MotorHelice4, Turbina, TurbinaJato, MotorHelice3, RotorHelicopter};
	public GameObject prefabAircraft;
	public GameObject prefabHelicopter;
	public GameObject prefabRC;
	public string TODODir = "TODO";
	public string toSaveDir = "Aircraft_pro";
	public bool executar;
	
	public bool copyAssetBundleTextures;
	
	[HideInInspector]
	public System.Collections.ArrayList textures;
	
	
	/// <summary>
	/// Left empty, so running in edit mode adds no per-frame behavior.
	/// </summary>
	void Update()
	{
	}

	public TextAsset toCreate;

}
