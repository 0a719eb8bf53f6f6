/*
 * Sets up and runs the flight scene for one city. Start reads the chosen mission from PlayerPrefs,
 * loads the city's asset bundle and its deserialised WorldInfo, resolves the start and landing
 * thresholds, and creates the HUD, aircraft, GPS and waypoint icons. It then builds the first 3x3
 * block of 5000-unit sectors around the start point. Each Update streams terrain and sectors in as
 * the aircraft crosses sector edges, tears down sectors that leave the block, recentres the world
 * once the aircraft drifts past ±10000 units, and trickles pooled or new buildings into live
 * sectors. worldOffset ties all of this together: everything is placed at its world coordinate
 * minus worldOffset, and a scene position plus worldOffset gives back world coordinates.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

using UnityEngine.UI;

/// <summary>
/// One instance is expected per scene. Start assigns the static Instance, which GetFlightHour
/// reads, so GetFlightHour must not be called before Start has run.
/// </summary>
public class TGGameManager : MonoBehaviour {

	/// <summary>
	/// Filled by InitializeCityPositions and keyed by the same lower-case, space-free city names
	/// that Start stores in cityName.
	/// </summary>
	public static Dictionary<string, CityPosition> cityPositions;

	#region Instance
	
	public static TGGameManager Instance;
	public TGCityBuildingsSpawner cityBuildingsSpawner;

	#endregion

	/// <summary>
	/// Total horizontal shift applied to worldTransform by MoveWorldIfNeeded. A scene position plus
	/// this offset gives world coordinates, and everything spawned is placed at its world
	/// coordinate minus it. Example: after one shift with the aircraft at x=10500, the offset is
	/// (10500,0,0).
	/// </summary>
	[HideInInspector]
	public Vector3 worldOffset;

	/// <summary>
	/// Parent of everything that must move when the world is recentred, including sectors,
	/// monuments, the landing helper and the terrain container.
	/// </summary>
	[HideInInspector]
	public Transform worldTransform;
	/// <summary>
	/// Holds terrain tiles named by their material index, so SpawnTerrain can find them and skip
	/// tiles that already exist. Tiles here are not removed when sectors are torn down.
	/// </summary>
	[HideInInspector]
	public Transform worldTerrainTransform;

	/// <summary>
	/// Recentring threshold: once the aircraft's x or z leaves the range -10000..10000,
	/// MoveWorldIfNeeded shifts the world back.
	/// </summary>
	private const float maxWorldPos = 10000.0f;
	private const float minWorldPos = -10000.0f;

	/// <summary>
	/// Start and landing threshold positions in current scene coordinates. The *Original copies
	/// keep the unshifted values, so each recentre recomputes these from them instead of
	/// accumulating error.
	/// </summary>
	private Vector3 fromAirport;
	private Vector3 fromAirportOriginal;

	private TGMinimapController MinimapController;
	private Vector3 toAirportOriginal;


	/// <summary>
	/// When null, LoadWaypoints creates no waypoint icons and totalWaypoints is zero.
	/// </summary>
	public static FlightMission selectedMission;

	/// <summary>
	/// Hours of real time spent airborne, accumulated in Update and formatted by GetFlightHour.
	/// </summary>
	[HideInInspector]
	public float FlightHours = 0.0f;


	public GameObject waypointObject;

	private RectTransform waypointsParent;

	/// <summary>
	/// Waypoint icons in the order they must be passed; PassedWaypoint accepts only the one at
	/// index 0.
	/// </summary>
	[HideInInspector]
	public List<GameObject> waypointsToPass;

	//quantidade de waypoints na missao
	[HideInInspector]
	public int totalWaypoints;

	private SetaPointToMission hudArrow;


	/// <summary>
	/// Lower-case, space-free city key. GetWorldPosition, LoadMonument, LoadTerrainTextures and
	/// SpawnTerrain all branch on it, so it must be set before any of them run.
	/// </summary>
	public static string cityName = null;

	/// <summary>
	/// Read from PlayerPrefs in Start; it picks the livery key and decides whether the FS mission
	/// prefab is instantiated.
	/// </summary>
	public static bool isFsMission;
	public static bool isTutorial;

	public Sprite planeIconSprite;

	public static string FSMissionDescription;

	/// <summary>
	/// Static so other scripts can read the destination threshold. It is kept in current scene
	/// coordinates and recomputed from toAirportOriginal on every recentre.
	/// </summary>
	public static Vector3 toAirport;

	/// <summary>
	/// Sector indices (world position divided by 5000, floored) the aircraft was last in, and
	/// SpawnWorld rebuilds the block only when they change. FirstSpawnWorld sets them before Update
	/// first uses them.
	/// </summary>
	private int previousPositionX = int.MinValue;
	private int previousPositionY = int.MinValue;
	/// <summary>
	/// Frame counter that makes cityBuildingsSpawner.SpawnBuilding run on every fourth qualifying
	/// frame.
	/// </summary>
	private int spawnBuildingSkip;
	private AssetBundle terrainAssetBundle;
	private WorldInfo worldInfo;	
	private GameObject airplaneIcon;
	private GPSMissionsManager gpsManager;
	/// <summary>
	/// Absolute world width and depth of the current city. Every GetWorldPosition call writes them
	/// as a side effect, and Update reads them to place the GPS plane icon.
	/// </summary>
	private float worldX;
	private float worldY;

	/// <summary>
	/// Set per platform in Start; Update divides the GPS airport icon width by the divisor to size
	/// the plane icon.
	/// </summary>
	public static float airplaneIconScaleDivisor;
	public static float airportIconScaleMultiplier;
	private RectTransform airplaneIconRectT;

	private Texture2D[] terrainTextures = null;

	/// <summary>
	/// Per-sector queue of buildings still waiting to appear, keyed "x_y". buildingKeys mirrors its
	/// keys so a random sector can be picked by index. Entries leave both together when their queue
	/// empties or their sector is torn down.
	/// </summary>
	public Dictionary<string,BuildingToSpawn> buildingsToSpawn;
	public List<string> buildingKeys;

	/// <summary>
	/// Keyed by WorldTexture and filled by LoadOtherTextures. A texture whose bundle failed to load
	/// has no key, so a later lookup for it throws.
	/// </summary>
	private Dictionary<WorldTexture, Texture2D> otherTextures;

	/// <summary>
	/// Loaded lazily on the first AddLights call and reused for every later airport.
	/// </summary>
	private GameObject lightsPrefab;

	private static Dictionary<string, int> bs;

	/// <summary>
	/// Inactive building objects kept for reuse, keyed by building type. InitializeBuildingsPool
	/// creates keys 0 to 58, and objects return here from torn-down sectors.
	/// </summary>
	private Dictionary<int, List<GameObject>> buildingsOnPool = new Dictionary<int, List<GameObject>> ();
	private Dictionary<int, int> spawnedBuildingsCount = new Dictionary<int, int> ();
	/// <summary>
	/// {x, y} sector index pairs that currently have a sector object under worldTransform.
	/// </summary>
	private List<int[]> spawnedCoordinates = new List<int[]>();
	/// <summary>
	/// Per-frame building budget for SpawnRemainingBuildings; FirstSpawnWorld multiplies it by
	/// twice the quality level.
	/// </summary>
	private int buildingAmountToSpawn = 1;

	/// <summary>
	/// Latitude and longitude bounds of a city's map, in degrees.
	/// </summary>
	public class CityPosition {
		public float topDegrees;
		public float leftDegrees;
		public float bottomDegrees;
		public float rightDegrees;
	}

	/// <summary>
	/// Reads Instance, so it only works once Start has run.
	/// </summary>
	public static string GetFlightHour () {
		return GetFormattedTime(Instance.FlightHours, false);
	}

	/// <summary>
	/// Splits decimal hours into whole hours and minutes. Under one minute it prints seconds: 0.01
	/// h gives "00m36s". With remove0Hour and zero whole hours it prints minutes only: 0.25 h gives
	/// "15m". Otherwise 1.5 h gives "01h30m".
	/// </summary>
	public static string GetFormattedTime (float totaltime, bool remove0Hour = false) {
		float hours = Mathf.Floor(totaltime);
		float hourFraction = totaltime - hours;
		float minutes = hourFraction * 60;

		if (hours == 0f && minutes < 1f) {
			// Seconds come from the whole total, which is valid because hours are zero here. The
			// cast truncates, so 59.9 s prints as 59.
			return "00m" + ((int)(totaltime * 3600)).ToString ("D2") + "s";
		} else if (remove0Hour && (int)hours == 0) {
			return ((int)minutes).ToString ("D2") + "m";
		} else {
			return ((int)hours).ToString ("D2") + "h" + ((int)minutes).ToString ("D2") + "m";
		}
	}

	/// <summary>
	/// Order matters here. cityName must be set before the bundle path is built and LoadMonument
	/// runs, and worldTransform must exist before monuments are parented to it. The aircraft is
	/// created before FirstSpawnWorld, because SpawnTerrain reads the camera far clip plane through
	/// TGAircraft.aircraft. Both texture sets load before any sector spawns.
	/// </summary>
	void Start () {
		// On WebGL the GPS plane icon is half the airport icon width instead of a third, and
		// airportIconScaleMultiplier is 3 instead of 2.
		if (TGBuildConfig.BUILD_PLATFORM == TGPlatformTarget.WebGL) {
			airplaneIconScaleDivisor = 2;
			airportIconScaleMultiplier = 3;
		} else {
			airplaneIconScaleDivisor = 3;
			airportIconScaleMultiplier = 2;
		}

		FlightHours = 0.0f;
		spawnBuildingSkip = 0;
		

		// Tutorial setup runs only when such an object exists in the scene.
		if (FindObjectOfType<TutorialConfigSet>() != null) {
			FindObjectOfType<TutorialConfigSet>().Initialize();
		}

		InitializeCityPositions ();

		worldOffset = Vector3.zero;
		// Normalises the saved city to the key form used everywhere else; for example "New York"
		// becomes "newyork".
		cityName = PlayerPrefs.GetString ("SELECTED_MISSION_CITY").ToLower().Replace(" ", string.Empty);
		string fromAirportName = PlayerPrefs.GetString ("SELECTED_MISSION_FROM_ICAO");
		string airportEndingName = PlayerPrefs.GetString ("SELECTED_MISSION_TO_ICAO");
		// An "INAIR" end takes the other end's name. The second check sees the already-replaced
		// start, so when both ends are "INAIR" both stay that way.
		if (fromAirportName == "INAIR") {
			fromAirportName = airportEndingName;
		}
		if (airportEndingName == "INAIR") {
			airportEndingName = fromAirportName;
		}
		TGAircraftFacade.missionEndingAirport = airportEndingName;

		Instance = this;
		cityBuildingsSpawner = new TGCityBuildingsSpawner ();

		// The city bundle supplies the worldinfo asset, per-sector data named "x_y", terrain, road
		// and airport meshes, and terrain mask textures. It stays loaded until OnDestroy.
		terrainAssetBundle = AssetBundle.LoadFromFile (TGUtils.ProperPathCombine (Application.streamingAssetsPath, "world_files/" + cityName));
		MemoryStream memStream = new MemoryStream (terrainAssetBundle.LoadAsset<TextAsset> ("worldinfo").bytes);
		BinaryFormatter binForm = new BinaryFormatter ();
		worldInfo = (WorldInfo)binForm.Deserialize (memStream);
		memStream.Close ();

		// Created before LoadMonument, which parents monuments to it.
		worldTransform = new GameObject ("world").transform;
		worldTerrainTransform = new GameObject ("worldterrain").transform;
		worldTerrainTransform.SetParent (worldTransform);	

		LoadMonument ();

		// For a helipad start, the code takes the first threshold whose name begins with
		// "Helipad_" plus the airport, and otherwise the first that begins with the airport name.
		// For a runway start, the name is built as airport, underscore, runway number.
		string fromRunway = PlayerPrefs.GetString ("SELECTED_MISSION_FROM_RUNWAY_NUMBER");
		string fromAirportThreshold = string.Empty;
		if (fromRunway == "Helipad") {
			for (int i = 0; i < worldInfo.airports.Length; i++) {
				if (worldInfo.airports [i].thresholdName.StartsWith ("Helipad_" + fromAirportName)) {
					fromAirportThreshold = worldInfo.airports [i].thresholdName;
					break;
				} 
			}
			if (fromAirportThreshold == string.Empty) {
				for (int i = 0; i < worldInfo.airports.Length; i++) {
					if (worldInfo.airports [i].thresholdName.StartsWith (fromAirportName)) {
						fromAirportThreshold = worldInfo.airports [i].thresholdName;
						break;
					} 
				}
			}
		} else {
			// runway normal
			fromAirportThreshold = fromAirportName + "_" + fromRunway;
		}
		// Keeps the threshold whose name matches exactly and stops there; otherwise it keeps the
		// last threshold whose name contains the airport name. If neither exists, it logs an error
		// and falls back to the first airport entry in WorldInfo.
		ThresholdInfos fromAirportThresholdInfos = null;
		List<string> lista = new List<string>();
		for (int i = 0; i < worldInfo.airports.Length; i++) {
			// fallback para qualquer runway. caso ele não ache a desejada
			if (worldInfo.airports [i].thresholdName.Contains (fromAirportName)) {
				fromAirportThresholdInfos = worldInfo.airports [i];
			}

			if (worldInfo.airports [i].thresholdName == fromAirportThreshold) {
				fromAirportThresholdInfos = worldInfo.airports [i];
				break;
			} 

			lista.Add (worldInfo.airports [i].thresholdName);
		}
		if (fromAirportThresholdInfos == null) {
			Debug.LogError("NAO ACHOU THRESHOLD " + fromAirportThreshold);
			fromAirportThresholdInfos = worldInfo.airports [0];
		}

		// The HUD prefab must contain a "Layout/LandingHelper" child, because waypoint icons are
		// parented to it.
		GameObject hudInstantiated = Instantiate (Resources.Load<GameObject> ("Hud/HUD-FLYWINGS"));
		waypointsParent = hudInstantiated.transform.Find("Layout/LandingHelper").GetComponent<RectTransform>();

		string aircraftPrefab = PlayerPrefs.GetString ("SELECTED_MISSION_AIRCRAFT_PREFAB");
		GameObject aircraftBase = Resources.Load<GameObject> (aircraftPrefab);
		GameObject aircraftInstantiated = Instantiate (aircraftBase);
		// Parented to the aircraft so it travels with it.
		GameObject missionCheck = Instantiate(Resources.Load<GameObject>("MissionCheck"));
		missionCheck.transform.SetParent(aircraftInstantiated.transform);

		TGAircraft aircrafInstantiatedScript = aircraftInstantiated.GetComponent<TGAircraft> ();
		aircrafInstantiatedScript.init ();

		HUDReferenceToDisables missionCheckScript = hudInstantiated.GetComponent<HUDReferenceToDisables> ();
		missionCheckScript.hudFadeOut.gameObject.SetActive (true);

		// Decides the livery key and whether the FS mission prefab is instantiated further down.
		isFsMission = PlayerPrefs.GetInt ("IsFSMission") == 1;

		//carregando texturas...
		LoadTerrainTextures ();
		// Both texture sets must be loaded before FirstSpawnWorld, since SpawnTerrain reads
		// terrainTextures and the sector spawners read otherTextures.
		LoadOtherTextures ();


		// agora sempre remontar o mapa
		FirstSpawnWorld (fromAirportThresholdInfos.Position);


		// worldOffset is still zero at this point, so the threshold's world position is also its
		// scene position.
		aircraftInstantiated.transform.position = fromAirportThresholdInfos.Position;
		aircraftInstantiated.transform.rotation = Quaternion.Euler (0, fromAirportThresholdInfos.rotation, 0);

		// destination threshold
		string toRunway = PlayerPrefs.GetString ("SELECTED_MISSION_TO_RUNWAY_NUMBER");
		string landingAirportThreshold = string.Empty;
		if (toRunway == "Helipad") {
			for (int i = 0; i < worldInfo.airports.Length; i++) {
				if (worldInfo.airports [i].thresholdName.StartsWith ("Helipad_" + airportEndingName)) {
					landingAirportThreshold = worldInfo.airports [i].thresholdName;
					break;
				}
			}
			if (landingAirportThreshold == string.Empty) {
				for (int i = 0; i < worldInfo.airports.Length; i++) {
					if (worldInfo.airports [i].thresholdName.StartsWith (airportEndingName)) {
						landingAirportThreshold = worldInfo.airports [i].thresholdName;
						break;
					} 
				}
			}
		} else {
			landingAirportThreshold = airportEndingName + "_" + toRunway;
		}

		// Same lookup as for the start, except that the fallback when nothing matches is the last
		// airport entry instead of the first.
		ThresholdInfos landingAirportThresholdInfos = null;
		for (int i = 0; i < worldInfo.airports.Length; i++) {
			// fallback para qualquer runway. caso ele não ache a desejada
			if (worldInfo.airports [i].thresholdName.Contains (airportEndingName)) {
				landingAirportThresholdInfos = worldInfo.airports [i];
			}

			if (worldInfo.airports [i].thresholdName == landingAirportThreshold) {
				landingAirportThresholdInfos = worldInfo.airports [i];
				break;
			} 
		}
			
		if (landingAirportThresholdInfos == null) {
			Debug.LogError ("NAO ACHOU THRESHOLD PARA POUSO " + landingAirportThreshold);
			landingAirportThresholdInfos = worldInfo.airports [worldInfo.airports.Length - 1];
		}
		TGAircraftFacade.missionStartingAirport = fromAirportName;

		TGLandingHelper landingHelper = FindObjectOfType<TGLandingHelper> ();
		landingHelper.thresholdLandingPosition = landingAirportThresholdInfos.Position;
		landingHelper.thresholdLandingRotation = Quaternion.Euler(0, landingAirportThresholdInfos.rotation, 0);
		// The landing helper is initialised in helicopter mode when the aircraft type is
		// Helicopter.
		landingHelper.InitHelper(FindObjectOfType<TGAircraftInfo>().aircraftType == TGAircraftBuilder.AircraftPadrao.Helicopter);
			

		toAirport = landingHelper.thresholdLandingPosition;
		// Unshifted copies that MoveWorldIfNeeded subtracts worldOffset from.
		toAirportOriginal = toAirport;

		fromAirport = fromAirportThresholdInfos.Position;
		fromAirportOriginal = fromAirport;


		MinimapController = FindObjectOfType<TGMinimapController>();
		MinimapController.Initialize (toAirport, cityName);

		TGAircraftCreator aircraftCreator = FindObjectOfType<TGAircraftCreator>();
		string livery = string.Empty;
		if (isFsMission) {
			livery = PlayerPrefs.GetString ("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE_MISSION");
		} else {
			livery = PlayerPrefs.GetString ("SELECTED_MISSION_AIRCRAFT_LIVERY_AIRPLANE");
		}
		aircraftCreator.SetLivery(livery, true, true);

		// Reparented under the world so it shifts with every recentre, keeping its current world
		// placement.
		Transform landingHelperT = GameObject.Find("LandingHelper").transform;
		landingHelperT.SetParent(worldTransform, true);

		// The cabin opacity object may carry either renderer kind, so both are looked up and any
		// that exists is disabled.
		MeshRenderer cabineOpacityMeshRenderer = aircraftCreator.cabineOpacity.GetComponent<MeshRenderer>();
		SkinnedMeshRenderer cabineOpacitySkinnedMeshRenderer = aircraftCreator.cabineOpacity.GetComponent<SkinnedMeshRenderer>();

		if (cabineOpacityMeshRenderer != null) {
			cabineOpacityMeshRenderer.enabled = false;
		}
		if (cabineOpacitySkinnedMeshRenderer != null) {
			cabineOpacitySkinnedMeshRenderer.enabled = false;
		}


		//orbit camera

		TGAircraftFacade.changeCamera (TGAircraftFacade.Cameras.orbit, false);


		// Invoked by method name, so renaming FadeOut stops the fade without a compile error. It
		// runs half a second after Start.
		Invoke ("FadeOut", 0.5f);

		if (isFsMission) {
			GameObject fsObject = Resources.Load<GameObject> (PlayerPrefs.GetString ("FSMissionPrefab"));
			Instantiate (fsObject);
		}

		// Found before LoadWaypoints, which points it at the first waypoint icon.
		hudArrow = FindObjectOfType<SetaPointToMission> ();

		// carregando gps
		GPSMissionsManager gps = LoadGPS (hudInstantiated);

		// icones dos waypoints
		LoadWaypoints (gps);

		// GetWorldPosition sets worldX and worldY as a side effect. Cities without monuments, on
		// missions without waypoints, would otherwise leave them at zero, and Update divides by
		// them to place the GPS plane icon.
		if (worldX == 0.0f) {
			GetWorldPosition(0.0f, 0.0f, 0.0f);
		}

		// DelayedStart is called only after the world, aircraft, GPS and waypoints all exist.
		FSMissionController fsMisisonController = FindObjectOfType<FSMissionController> ();
		if (fsMisisonController != null) {
			fsMisisonController.DelayedStart ();

			if (!fsMisisonController.name.Contains ("Mission34_UFO_Hawaii_F22")) { // porque a missão começa no ar no meio da runway
				if (fromAirportThresholdInfos != null && !fsMisisonController.AccelerateAirplaneOnAir) {
					// Drops the aircraft to the threshold's height while keeping its x and z.
					Vector3 pos = aircrafInstantiatedScript.transform.position;
					pos.y = fromAirportThresholdInfos.Position.y;
					aircrafInstantiatedScript.transform.position = pos;
				}

				if (fsMisisonController.AccelerateAirplaneOnAir) {
					FindObjectOfType<CameraManager> ().SetDoneAnim ();
				}



			}
		}
	}

	/// <summary>
	/// Carrega os icones dos waypoints
	/// </summary>
	/// <param name="gps">Gps.</param>
	private void LoadWaypoints(GPSMissionsManager gps) {
		
		// Example: a mission with five points creates three icons, for points 1 to 3, and the HUD
		// arrow targets the icon for point 1.
		waypointsToPass = new List<GameObject> ();

		if (selectedMission == null) {

			totalWaypoints = 0;
		} else {
			for (int i = 0; i < selectedMission.points.Count; i++) {

				// pula o primeiro e o ultimo waypoint (não exibimos eles)
				if (i == 0 || i == selectedMission.points.Count - 1) {
					continue;
				}

				GameObject waypoint = Instantiate<GameObject>(waypointObject);

				// The fix is found by the point's index among the children of fixesParent's first
				// child, so mission indices must follow that child order.
				FixInfo wpFix = gps.fixesParent.GetChild(0).GetChild(selectedMission.points[i].index).
					GetComponent<FixInfo>();

				AirWaypointBehaviour wpBehaviour = waypoint.AddComponent<AirWaypointBehaviour>();

				wpBehaviour.SetText(wpFix.name, this);

				// Height 1000 and the mapped x and z are set before SetParent with
				// worldPositionStays false, so they end up as the icon's local position under
				// waypointsParent.
				waypoint.transform.position = GetWorldPosition(wpFix.latitude, 1000.0f, wpFix.longitude);

				waypoint.transform.SetParent(waypointsParent, false);

				waypointsToPass.Add(waypoint);

				//se esse for o primeiro waypoint da lista, vamos apontar a flecha pra ele
				if (i == 1) {
					hudArrow.toLook = waypoint.transform;
				}
			}

			totalWaypoints = waypointsToPass.Count;
		}
	}

	/// <summary>
	/// Retorna a posição do meio de um plano
	/// </summary>
	/// <returns>The quad middle.</returns>
	/// <param name="quad">Quad.</param>
	public static Vector3 GetQuadMiddle(GameObject quad) {
		// Takes the second and third vertices of the first triangle in world space. Moving from
		// one toward the other by half their distance lands on their midpoint, which is the quad's
		// centre when those two vertices are opposite corners.
		Mesh quadMesh = quad.GetComponent<MeshFilter> ().sharedMesh;
		Vector3 point1 = quad.transform.TransformPoint (quadMesh.vertices [quadMesh.triangles[1]]);
		Vector3 point2 = quad.transform.TransformPoint (quadMesh.vertices [quadMesh.triangles[2]]);

		return Vector3.MoveTowards (point1, point2, Vector3.Distance (point1, point2) / 2f);
	}

	/// <summary>
	/// carrgando o gps
	/// </summary>
	/// <returns>The GPS.</returns>
	/// <param name="hudInstantiated">Hud instantiated.</param>
	private GPSMissionsManager LoadGPS(GameObject hudInstantiated) {
		// Searches only the direct children of the HUD's first child for "HUD-Pause". When none
		// exists it returns null and creates neither the GPS canvas nor the plane icon.
		GameObject Pause = null;

		// pegando o hud-pause, que é o menu dentro do hud onde fica (pause, checklist, airport...)
		for (int i = 0; i < hudInstantiated.transform.GetChild (0).childCount; i++) {
			GameObject child = hudInstantiated.transform.GetChild (0).GetChild (i).gameObject;
			if (child.name == "HUD-Pause") {
				Pause = child;
				break;
			}
		}

		if (Pause == null) {
			return null;
		}

		// ao inves de add um component Image nele mesmo, criar um objeto vazio
		// para ter o tamanho e a escala certas
		GameObject gpsObjInstantiated = Instantiate(Resources.Load<GameObject>("CanvasGPS"));
		gpsManager = gpsObjInstantiated.GetComponentInChildren<GPSMissionsManager> ();
		// no game scene, os fixes desativados ainda sao exibidos e o rota é deletada
		gpsManager.Initialize(false);
		gpsManager.SetToGameSceneModeBefore();
		gpsManager.ShowHideDeleteRouteButton(false);
		gpsManager.SetToGameSceneModeAfter();

		// After reparenting, scale, anchored position and size delta are reset to one, zero and
		// zero. SetAsFirstSibling draws the GPS behind the pause menu's other children.
		gpsObjInstantiated.transform.SetParent(Pause.transform, true);
		RectTransform gpsRectTransform = gpsObjInstantiated.GetComponent<RectTransform> ();
		gpsRectTransform.localScale = Vector3.one;
		gpsRectTransform.anchoredPosition = Vector2.zero;
		gpsRectTransform.sizeDelta = Vector2.zero;
		gpsRectTransform.SetAsFirstSibling ();


		// adicionando o icone do aviao no gps
		airplaneIcon = new GameObject ("planeIcon");
		Image airplaneIconImage = airplaneIcon.AddComponent<Image>();
		airplaneIconImage.sprite = planeIconSprite;


		airplaneIcon.transform.SetParent(gpsManager.fixesParent, true);

		return gpsManager;
	}

	/// <summary>
	/// Places fixed landmark prefabs by latitude and longitude for certain cities, with the middle
	/// argument passed through as height. They go under worldTransform so they shift on recentre.
	/// Cities not listed get none. Each GetWorldPosition call here also sets worldX and worldY.
	/// </summary>
	private void LoadMonument() {
		GameObject monument = null;

		if (cityName == "newyork") {
			monument = Resources.Load<GameObject>("Statue_Of_Liberty");
			Instantiate(monument, GetWorldPosition(40.68919f, 0f, -74.044464f), Quaternion.Euler(0f, 134f, 0f), worldTransform);
		} else if (cityName == "washington") {
			monument = Resources.Load<GameObject>("White_House");
			Instantiate(monument, GetWorldPosition(38.897648f, 0f, -77.03654f), Quaternion.Euler(0f, 180f, 0f), worldTransform);

			monument = Resources.Load<GameObject>("Pentagon");
			Instantiate(monument, GetWorldPosition(38.871006f, 0f, -77.05598f), Quaternion.Euler(0f, 0f, 0f), worldTransform);
		} else if (cityName == "hawaii") {
			monument = Resources.Load<GameObject>("Carrier");
			Instantiate(monument, GetWorldPosition(19.810480f, 0f, -156.00690f), Quaternion.Euler(0f, 50.0f, 0f), worldTransform);
			Instantiate(monument, GetWorldPosition(20.833918f, 0f, -156.11658f), Quaternion.Euler(0f, 139f, 0f), worldTransform);
			Instantiate(monument, GetWorldPosition(21.330359f, 0f, -158.13257f), Quaternion.Euler(0f, -6f, 0f), worldTransform);
		} else if (cityName == "seattle") {
			monument = Resources.Load<GameObject>("Carrier");
			Instantiate(monument, GetWorldPosition(47.587025f, -0.5f, -122.35304f), Quaternion.Euler(0f, 90f, 0f), worldTransform);
		} else if (cityName == "lasvegas") {
			monument = Resources.Load<GameObject>("Tanks");
			Instantiate(monument, GetWorldPosition(36.211780f, 112f, -115.19465f), Quaternion.Euler(0f, 0f, 0f), worldTransform);
			Instantiate(monument, GetWorldPosition(36.227430f, 100.5f, -115.03904f), Quaternion.Euler(0f, -48.5f, 0f), worldTransform);
		} else if (cityName == "saintmartin") {
			monument = Resources.Load<GameObject>("Carrier");
			Instantiate (monument, GetWorldPosition (18.034384f, 0f, -63.106950f), Quaternion.Euler (0f, 50.0f, 0f), worldTransform);
			Instantiate (monument, GetWorldPosition (18.112550f, 0f, -63.067253f), Quaternion.Euler (0, -88.32f, 0f), worldTransform);
		} else if (cityName == "losangeles") {
			monument = Resources.Load<GameObject>("Tanks");
			Instantiate (monument, GetWorldPosition (34.259785f, 16.5f, -118.40642f), Quaternion.Euler (0f, 49.153f, 0f), worldTransform);
		} else if (cityName == "sanfrancisco") {
			monument = Resources.Load<GameObject>("Tanks");
			Instantiate (monument, GetWorldPosition (38.257008f, 8f, -122.60830f), Quaternion.Euler (0f, 36.387f, 0f), worldTransform);

			monument = Resources.Load<GameObject>("Carrier");
			Instantiate (monument, GetWorldPosition (37.762184f, 0f, -122.52144f), Quaternion.Euler (0f, 0f, 0f), worldTransform);
		}
	}

	/// <summary>
	/// Great-circle distance between two latitude/longitude points. Example: (0,0) to (1,0) is one
	/// degree of arc, which gives 60 × 1.1515 = 69.09 miles and about 111.19 km with the default
	/// 'K'.
	/// </summary>
	public static float DistanceTo(float lat1, float lon1, float lat2, float lon2, char unit = 'K') {
		float rlat1 = Mathf.PI * lat1/180.0f;
		float rlat2 = Mathf.PI * lat2/180.0f;
		float rlon = lon1 - lon2;
		float rlonrad = Mathf.PI * rlon/180.0f;
		// Spherical law of cosines gives the cosine of the central angle between the two points.
		float dist = Mathf.Sin(rlat1) * Mathf.Sin(rlat2) + Mathf.Cos (rlat1) * Mathf.Cos (rlat2) * Mathf.Cos (rlonrad);

		dist = Mathf.Acos(dist);
		dist = dist * 180.0f/Mathf.PI;
		// Degrees of arc times 60 gives nautical miles, and times 1.1515 gives statute miles,
		// which is the base unit returned below.
		dist = dist * 60.0f * 1.1515f;

		// 'K' converts miles to kilometres, 'N' scales miles by 0.8684, and any other character
		// returns miles unchanged.
		switch(unit) {
		case 'K':
			return dist * 1.609344f; // Kilometer

		case 'N':
			return (dist * 0.8684f); // Knots

		default:
			return dist; // Miles
		}
	}
	private void FadeOut() {
		HUDFadeOut.fadeOut (true);
	}
		
	/// <summary>
	/// Converte latitude e longitude em um vector3 com as posições na escala do mundo
	/// </summary>
	/// <returns>The world position.</returns>
	/// <param name="latitude">Latitude.</param>
	/// <param name="Ypos">Ypos.</param>
	/// <param name="longitude">Longitude.</param>
	private Vector3 GetWorldPosition(float latitude, float Ypos, float longitude) {
		// Linear map from the city's degree box onto a world square centred on the origin. The
		// left and bottom edges map to minus half the width and depth, and the right and top edges
		// to plus half. Example for "newyork": longitude -74.55474 gives 0/1.142135 × 127000 −
		// 63500 = −63500, and the box centre gives 0. Latitude goes to z and Ypos passes through
		// as height.
		float cityTop = 0f;
		float cityBottom = 0f;

		float cityLeft = 0f;
		float cityRight = 0f;

		// Reset before the branch, so a city not listed leaves worldX, worldY and all bounds at
		// zero, and the degree spans below are zero.
		worldX = 0f;
		worldY = 0f;

		if (cityName == "newyork") {
			cityTop = 41.20722f;
			cityLeft = -74.55474f;

			cityBottom = 40.342316f;
			cityRight = -73.412605f;

			worldY = 127000.0f;
			worldX = 127000.0f;
		} else if (cityName == "chicago") {
			cityTop = 42.845078f;
			cityLeft = -89.55926f;

			cityBottom = 41.147590f;
			cityRight = -87.274970f;

			worldY = 254000.5f;
			worldX = 254001.0f;
		} else if (cityName == "hawaii") {
			cityTop = 22.428060f;
			cityLeft = -160.305040f;

			cityBottom = 17.211405f;
			cityRight = -154.757500f;

			worldY = 616858.37f;
			worldX = -616858.0f;
		} else if (cityName == "lasvegas") {
			cityTop = 37.332380f;
			cityLeft = -116.424300f;

			cityBottom = 35.494255f;
			cityRight = -114.140020f;

			worldY = 254000.5f;
			worldX = -254001.0f;
		} else if (cityName == "losangeles") {
			cityTop = 34.451515f;
			cityLeft = -118.694360f;

			cityBottom = 32.546833f;
			cityRight = -116.410080f;

			worldY = 254000.5f;
			worldX = -254001.0f;
		} else if (cityName == "saintmartin") {
			cityTop = 18.300522f;
			cityLeft = -63.211147f;

			cityBottom = 17.868166f;
			cityRight = -62.756320f;

			worldY = 50574.375f;
			worldX = -50574.5f;
		} else if (cityName == "sanfrancisco") {
			cityTop = 38.741745f;
			cityLeft = -123.036030f;

			cityBottom = 36.937946f;
			cityRight = -120.751755f;

			worldY = 254000.5f;
			worldX = -254001.0f;
		} else if (cityName == "seattle") {
			cityTop = 48.583168f;
			cityLeft = -123.967640f;

			cityBottom = 47.049408f;
			cityRight = -121.683365f;

			worldY = 254000.5f;
			worldX = -254000.0f;
		} else if (cityName == "sidney") {
			cityTop = -33.574085f;
			cityLeft = 150.271840f;

			cityBottom = -34.462677f;
			cityRight = 151.343930f;

			worldY = 119211f;
			worldX = -119212f;
		} else if (cityName == "washington") {
			cityTop = 39.784496f;
			cityLeft = -78.209305f;

			cityBottom = 38.006830f;
			cityRight = -75.925026f;

			worldY = 254000.5f;
			worldX = -254001.0f;
		}

		//-----------------------------------

		float yDegrees = cityTop - cityBottom;
		float xDegrees = cityRight - cityLeft;

		// Some cities store negative sizes; only the magnitude is used.
		worldY = Mathf.Abs (worldY);
		worldX = Mathf.Abs (worldX);

		float zPos = worldY / 2f;
		float xPos = worldX / 2f;

		float posLon = (longitude - cityLeft) / xDegrees * worldX - xPos;
		float posLat = (latitude - cityBottom) / yDegrees * worldY - zPos;

		return new Vector3 (posLon, Ypos, posLat);	
	}

	/// <summary>
	/// Holds the same per-city bounds that GetWorldPosition uses. Each call builds a fresh
	/// dictionary and assigns it only when complete, so calling it from every Start never hits
	/// Add's duplicate-key exception on the static field.
	/// </summary>
	public static void InitializeCityPositions() {
		Dictionary<string, CityPosition> tmpCityPositions = new Dictionary<string, CityPosition> ();

		tmpCityPositions.Add ("newyork", new CityPosition(){
			topDegrees = 41.20722f,
			leftDegrees = -74.55474f,
			bottomDegrees = 40.342316f,
			rightDegrees = -73.412605f
		});

		tmpCityPositions.Add ("chicago", new CityPosition(){
			topDegrees = 42.845078f,
			leftDegrees = -89.55926f,
			bottomDegrees = 41.147590f,
			rightDegrees = -87.274970f
		});

		tmpCityPositions.Add ("hawaii", new CityPosition(){
			topDegrees = 22.428060f,
			leftDegrees = -160.305040f,
			bottomDegrees = 17.211405f,
			rightDegrees = -154.757500f
		});

		tmpCityPositions.Add ("lasvegas", new CityPosition(){
			topDegrees = 37.332380f,
			leftDegrees = -116.424300f,
			bottomDegrees = 35.494255f,
			rightDegrees = -114.140020f
		});

		tmpCityPositions.Add ("losangeles", new CityPosition(){
			topDegrees = 34.451515f,
			leftDegrees = -118.694360f,
			bottomDegrees = 32.546833f,
			rightDegrees = -116.410080f
		});

		tmpCityPositions.Add ("saintmartin", new CityPosition(){
			topDegrees = 18.300522f,
			leftDegrees = -63.211147f,
			bottomDegrees = 17.868166f,
			rightDegrees = -62.756320f
		});

		tmpCityPositions.Add ("sanfrancisco", new CityPosition(){
			topDegrees = 38.741745f,
			leftDegrees = -123.036030f,
			bottomDegrees = 36.937946f,
			rightDegrees = -120.751755f
		});

		tmpCityPositions.Add ("seattle", new CityPosition(){
			topDegrees = 48.583168f,
			leftDegrees = -123.967640f,
			bottomDegrees = 47.049408f,
			rightDegrees = -121.683365f
		});
		tmpCityPositions.Add ("sidney", new CityPosition(){
			topDegrees = -33.574085f,
			leftDegrees = 150.271840f,
			bottomDegrees = -34.462677f,
			rightDegrees = 151.343930f
		});
		tmpCityPositions.Add ("washington", new CityPosition(){
			topDegrees = 39.784496f,
			leftDegrees = -78.209305f,
			bottomDegrees = 38.006830f,
			rightDegrees = -75.925026f
		});

		cityPositions = tmpCityPositions;
	}

	/// <summary>
	/// Floating-origin step: once the aircraft's x or z passes ±10000, the whole world moves back
	/// by the aircraft's horizontal position and the aircraft returns to x=z=0. Example: aircraft
	/// at x=10500 moves the world to −10500 and sets worldOffset to (10500,0,0).
	/// </summary>
	private void MoveWorldIfNeeded() {
		if (TGAircraft.aircraftTransform != null) {
			if (TGAircraft.aircraftTransform.position.x > maxWorldPos || 
				TGAircraft.aircraftTransform.position.x < minWorldPos ||
				TGAircraft.aircraftTransform.position.z > maxWorldPos ||
				TGAircraft.aircraftTransform.position.z < minWorldPos) {
					// Only x and z move; altitude is left alone.
					worldTransform.position -= new Vector3 (TGAircraft.aircraftTransform.position.x, 0, TGAircraft.aircraftTransform.position.z);
					// Reading the offset back from worldTransform makes successive shifts add up:
					// shifts of 10500 and then 10200 in x give an offset of 20700.
					worldOffset = -worldTransform.position;

					toAirport = toAirportOriginal - worldOffset;
					fromAirport = fromAirportOriginal - worldOffset;

					// The aircraft is moved to the origin in x and z by the same amount as the
					// world, so its world coordinates stay the same.
					TGAircraft.aircraftTransform.position = new Vector3 (0,
						TGAircraft.aircraftTransform.position.y, 0);
			}
		}
	}

	/// <summary>
	/// Does nothing when either argument is null or the object has no Renderer.
	/// </summary>
	private void SetMaterialTo(GameObject obj, Material mat) {
		if (obj == null || mat == null) {
			return;
		}

		Renderer colorRenderer = obj.GetComponent<Renderer> ();

		if (colorRenderer) {
			colorRenderer.sharedMaterial = null;
			colorRenderer.material = mat;
		}
	}

	/// <summary>
	/// Runs only once the aircraft, its transform and its wheels manager all exist. SpawnWorld runs
	/// before MoveWorldIfNeeded, so sector checks see the position from before any shift in this
	/// frame. Minimap, flight time, GPS icon and the building trickle follow.
	/// </summary>
	void Update () {
		if (TGAircraft.aircraftTransform != null && 
		    TGAircraft.aircraft != null && 
		  	TGAircraft.aircraft.wheelsManager != null
		) {
			SpawnWorld (TGAircraft.aircraftTransform.position);
			MoveWorldIfNeeded ();
			UpdateAltimeterCorrection ();

			spawnBuildingSkip++;
			// The counter goes 1, 2, 3, 4; the call fires at 4 and resets it, so it runs once
			// every four frames.
			if (spawnBuildingSkip > 3) {
				cityBuildingsSpawner.SpawnBuilding ();
				spawnBuildingSkip = 0;
			}

			MinimapController.UpdateMinimap(worldOffset);

			// Dividing the scaled deltaTime by timeScale recovers unscaled frame time, so flight
			// hours track real time. The zero checks keep a paused game from dividing by zero, and
			// grounded time is not counted.
			if (Time.deltaTime != 0f && Time.timeScale != 0 && !TGAircraft.aircraft.wheelsManager.isGrounded ()) {
				FlightHours += Time.deltaTime / Time.timeScale / 3600f;
			}
				
			// Scene position plus offset gives the aircraft's world coordinates, which the GPS map
			// is laid out in.
			Vector3 worldPositionAircraft = TGAircraft.aircraftTransform.position + worldOffset;


			// Maps world x from −worldX/2..+worldX/2 to 0..1 and then to −1024..1024 on the GPS
			// map. Example: x=0 gives 0.5 × 2048 − 1024 = 0, and x=+worldX/2 gives 1024. z maps to
			// the icon's y the same way using worldY.
			float anchoredPositionX = worldPositionAircraft.x + (worldX / 2);
			anchoredPositionX = anchoredPositionX / worldX;
			anchoredPositionX = 2048 * anchoredPositionX;
			anchoredPositionX = anchoredPositionX - 1024;

			float anchoredPositionY = worldPositionAircraft.z + (worldY / 2);
			anchoredPositionY = anchoredPositionY / worldY;
			anchoredPositionY = 2048 * anchoredPositionY;
			anchoredPositionY = anchoredPositionY - 1024;

			// Cached on first use because airplaneIcon is created in LoadGPS as a plain
			// GameObject.
			if (airplaneIconRectT == null) {
				airplaneIconRectT = airplaneIcon.GetComponent<RectTransform>();
			}

			airplaneIconRectT.anchoredPosition = new Vector2 (anchoredPositionX, anchoredPositionY);
			airplaneIconRectT.rotation = MinimapController.PlayerMinimapIcon.rotation;
			// The icon is square, sized as the GPS airport icon width divided by the platform
			// divisor set in Start.
			airplaneIconRectT.sizeDelta = new Vector2(
				gpsManager.newAirportSizeDelta.x / airplaneIconScaleDivisor,
				gpsManager.newAirportSizeDelta.x / airplaneIconScaleDivisor
			);

			//spawnar construções
			SpawnRemainingBuildings ();
		}
	}

	/// <summary>
	/// Both distances are measured in current scene coordinates, which is why MoveWorldIfNeeded
	/// keeps fromAirport and toAirport shifted. The altimeter is corrected using the height of
	/// whichever airport is nearer, and a tie picks the destination.
	/// </summary>
	private void UpdateAltimeterCorrection() {
		if (TGAircraft.aircraftTransform == null) {
			return;
		}
		if (TGAircraft.aircraft == null) {
			return;
		}

		float fromAirportDistance = Vector3.Distance (fromAirport, TGAircraft.aircraftTransform.position);
		float toAirportDistance = Vector3.Distance (toAirport, TGAircraft.aircraftTransform.position);

		TGAircraftFacade.setDistanceToAirport (toAirportDistance);
		TGAircraft.aircraft.updateAltimeterCorrection (fromAirportDistance < toAirportDistance ? fromAirport.y : toAirport.y);
	}

	/// <summary>
	/// verifica se o avião passou por ele, se for o primeiro da lista remove da lista e destroy o waypoint
	/// </summary>
	public void PassedWaypoint(AirWaypointBehaviour waypoint) {
		// verificando se esse é o waypoint mais proximo que ele deveria passar
		if (waypointsToPass.Count > 0 && waypointsToPass [0] == waypoint.gameObject) {

			// removendo o waypoint da lista e destruindo o objeto na tela
			waypointsToPass.RemoveAt(0);
			Destroy(waypoint.gameObject);

			// Waypoints passed out of order are ignored and stay in the list. After the last one
			// goes, the HUD arrow switches to HUDControls' airport point; otherwise it moves to
			// the new head of the list.
			if (waypointsToPass.Count == 0) {
				hudArrow.toLook = FindObjectOfType<HUDControls>().airportPoint.transform;
			} else {
				hudArrow.toLook = waypointsToPass[0].transform;
			}
		}
	}

	/// <summary>
	/// Array order is a contract with SpawnTerrain, which reads slots 0 to 9 by position; for
	/// "lasvegas" only slot 0's asset changes. Each texture comes from its own bundle, which is
	/// unloaded with false so the loaded texture survives. A missing bundle leaves its slot null.
	/// </summary>
	private void LoadTerrainTextures() {
		string[] assetNames = {"geotypic-21-developed-open-space-grass", "geotypic-24-developed-high-intensity", "geotypic-41-forest-deciduous", "geotypic-42-forest-evergreen", "geotypic-43-forest-mixed", "geotypic-82-cultivated-crops", "geotypic-22-developed-low-intensity", "geotypic-23-developed-medium-intensity", "geotypic-90-95-wetlands", "geotypic-11-water-bump"};
		if (cityName == "lasvegas") {
			assetNames [0] = "geotypic-21-developed-open-space-desert";
		}

		terrainTextures = new Texture2D[assetNames.Length];

		for (int i = 0; i < assetNames.Length; i++) {
			string filePath = TGUtils.ProperPathCombine (Application.streamingAssetsPath, "world_textures/geotypical/" + assetNames[i]);
			var bund = AssetBundle.LoadFromFile (filePath);
			if (bund != null) {
				terrainTextures[i] = bund.LoadAsset<Texture2D> (assetNames [i]);
				bund.Unload (false);
				bund = null;
			}
		}
	}

	//para um spawn melhor do mapa
	//algoritmo: spawnar mapa na posição 0, verificar a cada unity os sectores adjacentes pra spawnar e guarda-los
	//guardar 3x3 na memory array 
	// se ele sair do atual 3x3, remover o objeto dele e guardar essa coordenada para spawnar de novo caso volte
	private void FirstSpawnWorld(Vector3 startPoint) {
		// Multiplying in place means this must run only once per manager, as Start does. Quality
		// level 0 makes the budget 0, so SpawnRemainingBuildings places nothing; level 3 makes it
		// 6.
		buildingAmountToSpawn *= QualitySettings.GetQualityLevel () * 2;
		previousPositionX = Mathf.FloorToInt(startPoint.x / 5000f);
		previousPositionY = Mathf.FloorToInt(startPoint.z / 5000f);

		buildingsToSpawn = new Dictionary<string,BuildingToSpawn> ();
		buildingKeys = new List<string> ();
		// Order matters: terrain first, then the building pool, then sectors, because sector
		// teardown and building placement look up pool keys.
		SpawnTerrain (startPoint);
		InitializeBuildingsPool();
	
		SpawnAround (previousPositionX, previousPositionY);
	}
		
	/// <summary>
	/// Spawns the sectors world around when aircraft passes through 5KM boundaries.
	/// </summary>
	/// <param name="position">A position do aviao.</param>
	private void SpawnWorld(Vector3 position) {
		// Converts the scene position to world coordinates before flooring to 5000-unit sector
		// indices. Example: world x 12000 gives index 2, and x −1 gives −1.
		position += worldOffset;
				
		int x = Mathf.FloorToInt (position.x / 5000f);
		int y = Mathf.FloorToInt (position.z / 5000f);
		if (x != previousPositionX || y != previousPositionY) {
			
			// Terrain is refreshed only on a sector change, using the world-space position.
			SpawnTerrain (position);

			List<int[]> coordinatesShouldSpawn = new List<int[]> ();

			for (int i = x - 1; i < x + 2; i++) {
				for (int j = y - 1; j < y + 2; j++) {
					coordinatesShouldSpawn.Add (new int[]{ i, j });
				}
			}

			// Walks backwards because entries are removed inside the loop. shouldRemove becomes
			// true when the sector is still inside the new 3x3 block, and only sectors where it
			// stays false are torn down. For those, the pending building queue is dropped, the
			// buildings return to the pool and the sector object is destroyed.
			for (int i = spawnedCoordinates.Count - 1; i > -1; i--) {
				bool shouldRemove = false;
				for (int j = 0; j < coordinatesShouldSpawn.Count; j++) {
					if (spawnedCoordinates [i] [0] == coordinatesShouldSpawn [j] [0] && spawnedCoordinates [i] [1] == coordinatesShouldSpawn [j] [1]) {
						shouldRemove = true;
						break;
					}
				}
				if (shouldRemove == false) {
					if (buildingsToSpawn.ContainsKey (spawnedCoordinates [i] [0] + "_" + spawnedCoordinates [i] [1])) {
						buildingsToSpawn.Remove (spawnedCoordinates [i] [0] + "_" + spawnedCoordinates [i] [1]);
					}
					if (buildingKeys.Contains (spawnedCoordinates [i] [0] + "_" + spawnedCoordinates [i] [1])) {
						buildingKeys.Remove (spawnedCoordinates [i] [0] + "_" + spawnedCoordinates [i] [1]);
					}

					// Every recorded coordinate has a child of worldTransform with the matching
					// "x_y" name, created in SpawnAround.
					Transform reference = worldTransform.Find (spawnedCoordinates [i] [0] + "_" + spawnedCoordinates [i] [1]);
					Transform buildings = reference.Find(spawnedCoordinates [i] [0] + "_" + spawnedCoordinates [i] [1] + "_buildings");
					if (buildings != null) {
						for (int ib = buildings.childCount - 1; ib > -1; ib--) {
							GameObject building = buildings.GetChild (ib).gameObject;
							building.SetActive (false);
							// Buildings are detached before the sector is destroyed so that
							// Destroy does not take them with it. The pool key is parsed from the
							// object name, which SpawnRemainingBuildings sets to the building
							// type.
							building.transform.SetParent (null, false);
							buildingsOnPool [int.Parse (building.name)].Add (building);
						}
					}
					spawnedCoordinates.RemoveAt (i);
					Destroy (reference.gameObject);

				}
			}
				
			// SpawnAround skips sectors that are still present, so only the newly entered edge of
			// the block gets built.
			SpawnAround (x, y);	

			previousPositionX = x;
			previousPositionY = y;
		}
	}

	/// <summary>
	/// Linear search over the live sector list, which SpawnAround uses to avoid building the same
	/// sector twice.
	/// </summary>
	private bool CheckSpawned(int x, int y) {
		for (int i = 0; i < spawnedCoordinates.Count; i++) {
			if (spawnedCoordinates [i] [0] == x && spawnedCoordinates [i] [1] == y) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A sector exists only where the bundle has an asset named "x_y"; other cells are skipped.
	/// Each new sector gets an object at its centre: index (2, −1) gives (12500, 0, −2500) minus
	/// worldOffset.
	/// </summary>
	private void SpawnAround(int x, int y) {		
		for (int i = x - 1; i < x + 2; i++) {
			for (int j = y - 1; j < y + 2; j++) {
				if (CheckSpawned (i, j)) {
					continue;
				}
				string sectorName = (i + "_" + j);
				if (terrainAssetBundle.Contains (sectorName)) {
					// Recorded before its contents are spawned so CheckSpawned and teardown see
					// it.
					spawnedCoordinates.Add (new int[]{ i, j });
					GameObject sectorReference = new GameObject (sectorName);
					Transform sectorPosition = sectorReference.transform;
					sectorPosition.position = new Vector3 (i * 5000 + 2500, 0, j * 5000 + 2500) - worldOffset;
					sectorPosition.SetParent (worldTransform, true);
					byte[] bytes = terrainAssetBundle.LoadAsset<TextAsset> (sectorName).bytes;

					MemoryStream memoryStream = new MemoryStream (bytes);
					BinaryFormatter binaryFormatter = new BinaryFormatter ();
					SectorInfo sectorInfo = (SectorInfo)binaryFormatter.Deserialize (memoryStream);

					SpawnAirports (sectorInfo, i, j, sectorPosition);
					SpawnRoads (sectorInfo, i, j, sectorPosition);
					SpawnBuildings (sectorInfo, i, j, sectorPosition);
				}

			}	
		}
	}

	/// <summary>
	/// Creates the sector's buildings container and only queues its buildings;
	/// SpawnRemainingBuildings places them a few per frame. Dictionary.Add needs a new key, which
	/// CheckSpawned and the teardown in SpawnWorld keep true.
	/// </summary>
	private void SpawnBuildings(SectorInfo info, int i, int j, Transform sectorParent) {
		string ij = (i + "_" + j);
		GameObject buildings = new GameObject (ij + "_buildings");
		Transform buildingsParent = buildings.transform;
		buildingsParent.SetParent (sectorParent, false);
		buildingKeys.Add (ij);
		buildingsToSpawn.Add (ij, new BuildingToSpawn ());
		buildingsToSpawn [ij].parent = buildingsParent;

		// The first building in the sector is always queued, and each other one is queued with
		// probability quality level / 6, so level 3 keeps about half. A sector left with an empty
		// queue is removed from both lists at once.
		float qualityLevelValue = QualitySettings.GetQualityLevel() / 6f;

		if (info.buildings.Length > 0) {
			buildingsToSpawn [ij].buildingsToSpawn.Add (info.buildings [0]);
		}
		for (int b = info.buildings.Length - 1; b > 0; b--) {
			if (UnityEngine.Random.Range (0f, 1f) < qualityLevelValue) {
				buildingsToSpawn [ij].buildingsToSpawn.Add (info.buildings [b]);
			}
		}
		if (buildingsToSpawn [ij].buildingsToSpawn.Count == 0) {
			buildingKeys.Remove (ij);
			buildingsToSpawn.Remove (ij);
		}
	}

	/// <summary>
	/// Each road starts as a new object at the origin, so the += places it relative to the sector
	/// centre, minus worldOffset. roadType 1 selects the one-way material. Textures are set on the
	/// shared material asset, so every road using that material sees them.
	/// </summary>
	private void SpawnRoads(SectorInfo info, int i, int j, Transform sectorParent) {
		for (int a = 0; a < info.roads.Length; a++) {
			GameObject road = new GameObject ("road_" + a);
			road.layer = LayerMask.NameToLayer("Runway");
			MeshFilter filter = road.AddComponent<MeshFilter> ();
			MeshRenderer roadRenderer = road.AddComponent<MeshRenderer> ();

			filter.sharedMesh = terrainAssetBundle.LoadAsset<Mesh> (info.roads [a].meshname);
			if (info.roads [a].roadType == 1) {
				roadRenderer.sharedMaterial = Resources.Load<Material> ("terrain/roads/onewayroadmaterial");
				roadRenderer.sharedMaterial.SetTexture ("_RoadTex", otherTextures[WorldTexture.highway_texture_tile]);
				roadRenderer.sharedMaterial.SetTexture ("_CarTex", otherTextures[WorldTexture.highway_texture_cars_one_way]);
			} else {
				roadRenderer.sharedMaterial = Resources.Load<Material> ("terrain/roads/twowayroadmaterial");
				roadRenderer.sharedMaterial.SetTexture ("_RoadTex", otherTextures[WorldTexture.highway_texture_tile]);
				roadRenderer.sharedMaterial.SetTexture ("_CarTex", otherTextures[WorldTexture.highway_texture_cars_one_way]);
				roadRenderer.sharedMaterial.SetTexture ("_CarTex2", otherTextures[WorldTexture.highway_texture_cars_two_way]);
			}
			road.transform.position += new Vector3 (i * 5000 + 2500, 0, j * 5000 + 2500) - worldOffset;
			road.transform.SetParent (sectorParent, true);
		}
	}

	/// <summary>
	/// Instantiates each airport prefab from the bundle, tags the mission destination, and places
	/// it relative to the sector centre. It then rebuilds the children's meshes and materials from
	/// the bundle and Resources.
	/// </summary>
	private void SpawnAirports(SectorInfo info, int i, int j, Transform parentSector) {
		for (int a = 0; a < info.airports.Length; a++) {
			GameObject airport = terrainAssetBundle.LoadAsset<GameObject> (info.airports [a].airportName);
			GameObject airportInstantiated = Instantiate (airport);

			//checar se esse é o aeroporto destino
			if (info.airports [a].airportName == TGAircraftFacade.missionEndingAirport) {
				airportInstantiated.tag = "DESTINATIONAIRPORT";
			}

			// Restores the prefab's name in place of the instance name, because the mesh asset
			// names loaded below are built from it.
			airportInstantiated.name = airport.name;
			airportInstantiated.transform.position += new Vector3 (i * 5000 + 2500, 0, j * 5000 + 2500) - worldOffset;
			airportInstantiated.layer = LayerMask.NameToLayer("Airport");
			airportInstantiated.transform.SetParent (parentSector, true);
			for (int x = 0; x < airportInstantiated.transform.childCount; x++) {
				GameObject child = airportInstantiated.transform.GetChild (x).gameObject;
				child.layer = LayerMask.NameToLayer("Airport");
				// Runway, Helipad and SpriteLights children keep their prefab setup. Every other
				// child takes its mesh from the bundle asset named after the airport and child,
				// its material from Resources by child name, and textures from the switch on that
				// name.
				if (!child.name.StartsWith ("Runway") && !child.name.StartsWith ("Helipad") && !child.name.StartsWith ("SpriteLights")) {
					child.GetComponent<MeshFilter> ().sharedMesh = terrainAssetBundle.LoadAsset<Mesh> (airportInstantiated.name + "_" + child.name);
					child.GetComponent<MeshRenderer> ().sharedMaterial = Resources.Load<Material> ("terrain/materials/" + child.name);
					Material meshMaterial = child.GetComponent<MeshRenderer> ().sharedMaterial;
					switch (child.name) {
						
						case "airports_buildings":
							meshMaterial.SetTexture ("_MainTex", otherTextures[WorldTexture.buildings_airport_day]);
							meshMaterial.SetTexture ("_NightTex", otherTextures[WorldTexture.buildings_airport_night]);
							meshMaterial.SetTexture ("_ReflectMap",otherTextures[WorldTexture.buildings_airport_reflection]);
							break;
						case "airports_roofs":
							meshMaterial.SetTexture ("_MainTex", otherTextures[WorldTexture.buildings_airport_roof]);
							break;
						case "asphaltpavementairport":
							meshMaterial.SetTexture ("_MainTex", otherTextures[WorldTexture.asphalt_pave]);
							break;
						case "concretepavementairport":
							meshMaterial.SetTexture ("_MainTex", otherTextures[WorldTexture.concrete_pave]);
							break;
						case "dirtpavementairport":
							meshMaterial.SetTexture ("_MainTex", otherTextures[WorldTexture.dirt_pave]);
							break;
						case "grasspavementairport":
							meshMaterial.SetTexture ("_MainTex", otherTextures[WorldTexture.grass_pave]);
							break;
						case "gravelpavementairport":
							meshMaterial.SetTexture ("_MainTex", otherTextures[WorldTexture.gravel_pave]);
							break;
						case "lakebedpavementairport":
							meshMaterial.SetTexture ("_MainTex", otherTextures[WorldTexture.lakebed_pave]);
							break;
						case "materialrunways":
							meshMaterial.SetTexture ("_MainTex", otherTextures[WorldTexture.runway_tiles_uv]);
							break;
						case "runwaysrepeat":
							meshMaterial.SetTexture ("_MainTex", otherTextures[WorldTexture.runway_tiles]);
							break;
						case "snowpavementairport":
							meshMaterial.SetTexture ("_MainTex", otherTextures[WorldTexture.snow_pave]);
							break;
						case "taxilines":
							meshMaterial.SetTexture ("_MainTex", otherTextures[WorldTexture.taxilines]);
							break;
						// An unrecognised child name is logged, and its material keeps whatever
						// textures it already had.
						default:
							Debug.LogError ("TEXTURA NÃO ESPERADA : " + child.name);
							break;
					}
				}
			}
			AddLights (airportInstantiated.GetComponent<AirportInfo>(), airportInstantiated.transform);
		}
	}

	/// <summary>
	/// Order must match assetPaths in LoadOtherTextures, since each texture is stored under
	/// (WorldTexture)index.
	/// </summary>
	private enum WorldTexture {
		buildings_airport_day,
		buildings_airport_night,
		buildings_airport_reflection,
		buildings_airport_roof,
		buildings_city_day,
		buildings_city_night,
		buildings_city_reflection,
		trees_day,
		trees_night,
		highway_texture_cars_one_way,
		highway_texture_cars_two_way,
		highway_texture_tile,
		runway_tiles,
		runway_tiles_uv,
		taxilines,
		asphalt_pave,
		concrete_pave,
		dirt_pave,
		grass_pave,
		gravel_pave,
		lakebed_pave,
		snow_pave
	};

	/// <summary>
	/// Fills otherTextures from one bundle per path, unloading each with false so the loaded
	/// texture stays usable. A missing bundle leaves no entry for that key.
	/// </summary>
	private void LoadOtherTextures() {
		otherTextures = new Dictionary<WorldTexture, Texture2D> ();

		string[] assetPaths = new string[] {
			"world_textures/buildings/buildings_airport_day",
			"world_textures/buildings/buildings_airport_night",
			"world_textures/buildings/buildings_airport_reflection",
			"world_textures/buildings/buildings_airport_roof",
			"world_textures/buildings/buildings_city_day",
			"world_textures/buildings/buildings_city_night",
			"world_textures/buildings/buildings_city_reflection",
			"world_textures/buildings/trees_day",
			"world_textures/buildings/trees_night",
			"world_textures/roads/highway-texture-cars_one_way",
			"world_textures/roads/highway-texture-cars_two_way",
			"world_textures/roads/highway-texture-tile",
			"world_textures/runway/runway_tiles",
			"world_textures/runway/runway_tiles_uv",
			"world_textures/runway/taxilines",
			"world_textures/tarmac/asphalt_pave",
			"world_textures/tarmac/concrete_pave",
			"world_textures/tarmac/dirt_pave",
			"world_textures/tarmac/grass_pave",
			"world_textures/tarmac/gravel_pave",
			"world_textures/tarmac/lakebed_pave",
			"world_textures/tarmac/snow_pave",
		};

		for (int i = 0; i < assetPaths.Length; i++) {
			string filePath = TGUtils.ProperPathCombine (Application.streamingAssetsPath, assetPaths[i]);
			var bund = AssetBundle.LoadFromFile (filePath);
			if (bund != null) {
				// The asset name is the last path segment; for example
				// "world_textures/tarmac/dirt_pave" loads "dirt_pave".
				string textureName = assetPaths [i].Substring(assetPaths [i].LastIndexOf('/') + 1);
				otherTextures.Add ((WorldTexture)i, bund.LoadAsset<Texture2D> (textureName));
				bund.Unload (false);
				bund = null;
			}
		}
	}

	/// <summary>
	/// Builds every terrain tile whose centre lies within its edge distance plus the camera far
	/// clip plane of the position, comparing squared lengths. Example: edgeDistance 3000 and far
	/// clip 20000 admit tiles less than 23000 units away. Tiles already present under their
	/// material-index name are skipped, and none are removed here.
	/// </summary>
	private void SpawnTerrain(Vector3 position) {
		for (int i = 0; i < worldInfo.terrains.Length; i++) {
			float dist = worldInfo.terrains [i].edgeDistance + TGAircraft.aircraft.cameraManager.gameCamera.gameCamera.farClipPlane;
			if ((position - worldInfo.terrains [i].Position).sqrMagnitude < dist * dist
			    && worldTerrainTransform.Find (worldInfo.terrains [i].materialIndex.ToString ()) == null
			   ) {

				GameObject tile = new GameObject (worldInfo.terrains [i].materialIndex.ToString ());
				tile.layer = LayerMask.NameToLayer ("Runway");
				MeshFilter filter = tile.AddComponent<MeshFilter> ();
				filter.sharedMesh = terrainAssetBundle.LoadAsset<Mesh> (worldInfo.terrains [i].meshName);
				MeshCollider collider = tile.AddComponent<MeshCollider> ();
				MeshRenderer tileRenderer = tile.AddComponent<MeshRenderer> ();

				Material[] materials;
				// Material assets are instantiated per tile, so each tile's masks, tiling and
				// offsets stay its own.
				if (cityName == "lasvegas") {
					materials = new Material[] {
						Instantiate<Material> (Resources.Load<Material> ("terrain/materials/geotypic1_lasvegas")),
						Instantiate<Material> (Resources.Load<Material> ("terrain/materials/geotypic2_lasvegas"))
					};
				} else {
					materials = new Material[] {
						Instantiate<Material> (Resources.Load<Material> ("terrain/materials/geotypic1")),
						Instantiate<Material> (Resources.Load<Material> ("terrain/materials/geotypic2"))
					};
				}
				// Material 0 blends the open space, high development, forest and crop textures,
				// and material 1 the low and medium development, wetlands and water textures. Each
				// uses two mask textures named from the tile's material index.
				materials[0].SetTexture("_Mask1", terrainAssetBundle.LoadAsset<Texture2D> (worldInfo.terrains [i].materialIndex + "_shader1map1"));
				materials[0].SetTexture("_Mask2", terrainAssetBundle.LoadAsset<Texture2D> (worldInfo.terrains [i].materialIndex + "_shader1map2"));
				materials[0].SetTexture("_DevelopedOpenSpace", terrainTextures[0]);

				materials[0].SetTexture("_DevelopedHigh", terrainTextures[1]);
				materials[0].SetTextureScale("_DevelopedHigh", worldInfo.terrains[i].DevelopedHighTiling);
				materials[0].SetTextureOffset("_DevelopedHigh", worldInfo.terrains[i].DevelopedHighOffset);

				materials[0].SetTexture("_ForestDeciduous", terrainTextures[2]);
				materials[0].SetTexture("_ForestEvergreen", terrainTextures[3]);
				materials[0].SetTexture("_ForestMixed", terrainTextures[4]);

				materials[0].SetTexture("_CultivatedCrops", terrainTextures[5]);
				materials[0].SetTextureScale("_CultivatedCrops", worldInfo.terrains[i].CultivatedCropsTiling);
				materials[0].SetTextureOffset("_CultivatedCrops", worldInfo.terrains[i].CultivatedCropsOffset);

				materials[1].SetTexture("_Mask1", terrainAssetBundle.LoadAsset<Texture2D> (worldInfo.terrains [i].materialIndex + "_shader2map1"));
				materials[1].SetTexture("_Mask2", terrainAssetBundle.LoadAsset<Texture2D> (worldInfo.terrains [i].materialIndex + "_shader2map2"));

				materials[1].SetTexture("_DevelopedLow", terrainTextures[6]);
				materials[1].SetTextureScale("_DevelopedLow", worldInfo.terrains[i].DevelopedLowTiling);
				materials[1].SetTextureOffset("_DevelopedLow", worldInfo.terrains[i].DevelopedLowOffset);
				materials[1].SetTexture("_DevelopedMedium", terrainTextures[7]);

				materials[1].SetTexture("_Wetlands", terrainTextures[8]);
				materials[1].SetTextureScale("_Wetlands", worldInfo.terrains[i].WetlandsTiling);
				materials[1].SetTextureOffset("_Wetlands", worldInfo.terrains[i].WetlandsOffset);

				materials[1].SetTexture("_WaterBump", terrainTextures[9]);
				tileRenderer.materials = materials;

				// Placed at its world position minus worldOffset, then parented keeping that world
				// pose.
				tile.transform.position = worldInfo.terrains [i].Position - worldOffset;
				tile.transform.rotation = Quaternion.Euler (worldInfo.terrains [i].Rotation);
				tile.transform.localScale = worldInfo.terrains [i].LocalScale;
				tile.transform.SetParent (worldTerrainTransform, true);
			}
		}
	}

	/// <summary>
	/// Creates an empty pool list for each building type from 0 to 58. A type outside this range
	/// has no key and throws on lookup in SpawnRemainingBuildings or SpawnWorld.
	/// </summary>
	private void InitializeBuildingsPool () {
		int[] buildingTypes = new int[]{
			0,
			1,
			2,
			3,
			4,
			5,
			6,
			7,
			8,
			9,
			10,
			11,
			12,
			13,
			14,
			15,
			16,
			17,
			18,
			19,
			20,
			21,
			22,
			23,
			24,
			25,
			26,
			27,
			28,
			29,
			30,
			31,
			32,
			33,
			34,
			35,
			36,
			37,
			38,
			39,
			40,
			41,
			42,
			43,
			44,
			45,
			46,
			47,
			48,
			49,
			50,
			51,
			52,
			53,
			54,
			55,
			56,
			57,
			58,

		};
		for (int i = 0; i < buildingTypes.Length; i++) {
			buildingsOnPool.Add (buildingTypes [i], new List<GameObject> ());
		}
	}

	/// <summary>
	/// For each runway, this creates a lights object and passes RunwayLights.init the threshold 1
	/// rotation and both threshold start positions shifted by worldOffset. It also passes the
	/// distance from threshold 1 to its start position. The returned object is reparented to the
	/// airport, keeping its world pose.
	/// </summary>
	private void AddLights(AirportInfo airportData, Transform parent) {
		if (lightsPrefab == null) {
			lightsPrefab = Resources.Load<GameObject> ("SpriteLights2017");
		}

		for (int i = 0; i < airportData.runways.Length; i++) {
			float distance = Vector3.Distance (airportData.runways [i].Threshold1Position, airportData.runways [i].Threshold1StartPosition);
			GameObject lights = Instantiate<GameObject> (lightsPrefab);
			lights.transform.SetParent (parent, false);
			GameObject runwayLights = lights.GetComponent<RunwayLights> ().init (Quaternion.Euler (0, airportData.runways [i].Threshold1Rotation, 0), 
				airportData.runways [i].Threshold1StartPosition - worldOffset, 
				airportData.runways [i].Threshold2StartPosition - worldOffset, distance,airportData.runways[i]);
			TGUtils.CreateTestCube (airportData.runways [i].threshold1, airportData.runways [i].Threshold1StartPosition);
			TGUtils.CreateTestCube (airportData.runways [i].threshold2, airportData.runways [i].Threshold2StartPosition);
			runwayLights.transform.SetParent (parent, true);
		}
	}

	/// <summary>
	/// Each step picks a random queued sector and a random building from it, dequeues the building,
	/// and drops the sector from both lists when its queue empties. Reusing a pooled object of the
	/// same type costs one budget step; creating a new one costs three, through i += 2 plus the
	/// loop increment. Example: a budget of 6 allows six reuses or two creations per frame.
	/// </summary>
	private void SpawnRemainingBuildings () {
		for (int i = 0; i < buildingAmountToSpawn; i++) {
			if (buildingKeys.Count == 0) {
				return;
			}
			string sectorKey = buildingKeys [UnityEngine.Random.Range (0, buildingKeys.Count)];
			int index = UnityEngine.Random.Range (0, buildingsToSpawn [sectorKey].buildingsToSpawn.Count);
			BuildingInfo pickedBuilding = buildingsToSpawn [sectorKey].buildingsToSpawn [index];
			Transform buildParent = buildingsToSpawn [sectorKey].parent;
			buildingsToSpawn [sectorKey].buildingsToSpawn.RemoveAt (index);
			if (buildingsToSpawn [sectorKey].buildingsToSpawn.Count == 0) {
				buildingsToSpawn.Remove (sectorKey);
				buildingKeys.Remove (sectorKey);
			}
			if (buildingsOnPool [pickedBuilding.buildingType].Count > 0) {
				GameObject buildingToSpawn = buildingsOnPool [pickedBuilding.buildingType] [0];
				buildingsOnPool [pickedBuilding.buildingType].RemoveAt (0);
				buildingToSpawn.transform.position = pickedBuilding.Position - worldOffset;
				buildingToSpawn.transform.rotation = Quaternion.Euler (pickedBuilding.Rotation);
				buildingToSpawn.transform.localScale = pickedBuilding.LocalScale;
				buildingToSpawn.transform.SetParent(buildParent, true);
				buildingToSpawn.SetActive (true);
			} else {

				// Named by building type so SpawnWorld can parse the name back into a pool key.
				GameObject buildingMesh = new GameObject (pickedBuilding.buildingType.ToString());
				MeshFilter filter = buildingMesh.AddComponent<MeshFilter>();
				string actualName = BuildingInfo.BuildingNameByIndex[pickedBuilding.buildingType];
				filter.sharedMesh = Resources.Load<Mesh> ("terrain/buildings/meshes/" + actualName);
				MeshRenderer renderer = buildingMesh.AddComponent<MeshRenderer>();

				// Trees get the tree material and day texture; everything else gets the city
				// material with day, night and reflection textures, set on the shared asset.
				if (actualName == "tree02_lod01") {
					renderer.sharedMaterial = Resources.Load<Material> ("terrain/materials/city_arvores");
					renderer.sharedMaterial.SetTexture ("_MainTex", otherTextures[WorldTexture.trees_day]);
				} else {
					renderer.sharedMaterial = Resources.Load<Material> ("terrain/materials/city_material");
					renderer.sharedMaterial.SetTexture ("_MainTex", otherTextures[WorldTexture.buildings_city_day]);
					renderer.sharedMaterial.SetTexture ("_NightTex", otherTextures[WorldTexture.buildings_city_night]);
					renderer.sharedMaterial.SetTexture ("_ReflectMap", otherTextures[WorldTexture.buildings_city_reflection]);
				}
				buildingMesh.transform.position = pickedBuilding.Position - worldOffset;
				buildingMesh.transform.rotation = Quaternion.Euler (pickedBuilding.Rotation);
				buildingMesh.transform.localScale = pickedBuilding.LocalScale;
				buildingMesh.layer = LayerMask.NameToLayer("Runway");
				buildingMesh.transform.SetParent(buildParent, true);
				i += 2;
			}
		}
	}

	/// <summary>
	/// Unload(true) also destroys every asset loaded from the bundle, so the meshes and masks used
	/// by spawned terrain, roads and airports go with it.
	/// </summary>
	void OnDestroy () {
		terrainAssetBundle.Unload (true);
		terrainAssetBundle = null;
	}
}
