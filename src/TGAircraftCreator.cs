/*
 * Builds the runtime parts of an aircraft GameObject. It collects child objects into lists, wires
 * the AudioSources of sound objects into the turbine, flap, gear and reverse managers, adds a
 * TGAutoPilot, spawns a shadow copy from a prefab and applies livery textures. install runs sounds
 * and then createShadow, so the turbine array and the sound fields must be filled before it is
 * called, for example through addToTurbines. SetLivery loads materials from Resources and textures
 * from asset bundles under StreamingAssets. It caches those bundles and textures in static fields
 * that every instance of this class shares.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using static TGAircraftBuilder;

public class TGAircraftCreator : MonoBehaviour
{
    //Variaveis para os sons
    public string Sound_stage1;
	public string Sound_stage2;
	public string Sound_engineOff;
	public string Sound_starter;
	public string Sound_flap_start;
	public string Sound_flap_loop;
	public string Sound_flap_end;
	
	public GameObject soundStage1;
	public GameObject soundStage2;
	public GameObject soundStage3;
			
	//Variavel que sera roda do aviao
	public float eixoDistancia;
	public float eixoAsas;

	//Variveis para guardar GameObjects filhos do aviao que vao precisar de acesso em outros scripts
	private ArrayList lstEngines;
	private ArrayList lstLights;
	private ArrayList lstTurbines;
	private ArrayList lstRotatingWheels;
	private ArrayList lstCromo;
	private ArrayList lstWindow;
	private ArrayList lstMeshsAvioes;

	/// <summary>
	/// Each array mirrors the private ArrayList of the same kind and is rebuilt by the matching
	/// addTo method. Because they are public, they are the form other components can read.
	/// </summary>
	public GameObject[] lstLightsVetor;
	public GameObject[] lstTurbinesVetor;
	public GameObject[] lstRotatingWheelsVetor;
	public GameObject[] lstCromoVetor;
	public GameObject[] lstWindowVetor;
	public GameObject[] lstMeshsAvioesVetor;
	
	//Variavel que indica a distancia do objeto raiz
	public float dist;
	//Sons
	public GameObject soundRoll;
	public GameObject soundStall;
	public GameObject soundWindSounds;
	public GameObject soundPeopleScreaming;
	public GameObject soundPeopleTalking;
	public GameObject soundExplosion;
	public GameObject soundSeatBelt;
	public GameObject soundGear;
	public GameObject soundDing;
	public GameObject soundReverse;
	public GameObject soundFlapStart;
	public GameObject soundFlapLoop;
	public GameObject soundFlapEnd;
	public GameObject soundAltitude10;
	public GameObject soundAltitude20;
	public GameObject soundAltitude30;
	public GameObject soundAltitude40;
	public GameObject soundAltitude50;
	public GameObject soundAltitude100;
	public GameObject soundAltitude200;
	public GameObject soundAltitude300;
	public GameObject soundAltitude400;
	public GameObject soundAltitude500;
	public GameObject soundAltitude1000;
	
	private GameObject lightAircraft;
	public GameObject objTipOfAircraft;
	public GameObject objEndOfAircraft;
	public GameObject shadow;
	public GameObject airplane;
	public GameObject opacity;
	public GameObject cabine;
	public GameObject cabineOpacity;
	public GameObject cabineLow;
	
	//AudioClip's for the engines sounds
	public AudioClip engineOFf;
	public AudioClip starter;
	
	//Particle System GameObject
	public GameObject particleShuriken;
	
	//Variaveis para as janelas laterais do avião
	public Transform pivotWindowLeft = null;
	public Transform pivotWindowRight = null;
	
	//Variaveos para resets de posição
	public Transform pilot;
	public Transform aircraftBack;
	public Transform model;

	public GameObject heliceCockpit;
	public GameObject nightLight;
	public Transform pivotCenterOfGravity = null;
	public Transform cameraPilotHead = null;
	public GameObject space01;
	public bool hasCabineHighModel = false;
	
	/// <summary>
	/// These are static, so each slot holds one loaded bundle shared by all aircraft. SetLivery
	/// replaces a slot only when the asset it needs is not in the bundle already held there.
	/// </summary>
	private static AssetBundle aircraftDifuseAssetBundle = null;
	private static AssetBundle aircraftDifuseAssetBundleSCA = null;
	private static AssetBundle cockpitDifuseAssetBundle = null;
	
	private static AssetBundle setAircraftAssetBundle = null;
	private static AssetBundle setCockpitAssetBundle = null;
	
	/// <summary>
	/// Each holds the last texture taken from its bundle slot. A failed bundle load leaves the
	/// previous value in place, and that value is still applied.
	/// </summary>
	private static Texture2D mainTex;
	private static Texture2D mainTexSCA;
	private static Texture2D cockpitMainTex;
	private static Texture2D liverySetTex;
	private static Texture2D cockpitSetTex;

    //Instaling the basic parts of the aircraft
    public void install(GameObject prefabAircraftShadow)
    {
        // sounds reads lstTurbinesVetor and the flap, gear and reverse sound objects. A null array
        // or a missing object throws here and stops the rest of install.
        sounds();

        //Add Script do Autopilot
        gameObject.AddComponent<TGAutoPilot>();

        createShadow(prefabAircraftShadow);
    }

    //Create the aircraft shadow using prefab
    public void createShadow(GameObject prefabAircraftShadow)
    {
        //Configura a prefab do aviao
        GameObject aircraftShadow = Instantiate(prefabAircraftShadow);
        //Faz o aviao ser filho da prefab
        aircraftShadow.transform.parent = this.gameObject.transform;
        //Configura os parametros do tranform dela
        aircraftShadow.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        // These lines must come after the parent is set, because assigning transform.parent keeps
        // the world pose. Without them the copy would stay wherever Instantiate placed it rather
        // than on this aircraft's origin.
        aircraftShadow.transform.localPosition = new Vector3(0f, 0f, 0f);

        ShadowManager shadowManager = aircraftShadow.GetComponentInChildren<ShadowManager>();
        // The shadow being driven is this creator's own shadow field, not an object inside the new
        // copy.
        shadowManager.shadowTrasform = shadow.transform;
        // The new pivot starts at the scene root, so its local position equals its world position.
        // The next lines copy the shadow's world position into it, and SetParent with true keeps
        // that position while moving the pivot under the shadow's parent.
        shadowManager.shadowPivotForRaycast = new GameObject("ShadowPivotForRaycast").transform;

        //Coloca o objeto raycast numm local de onde vai raycastar a sombra (A altura do objeto deve ser definido no PlaneTemplate)
        shadowManager.shadowPivotForRaycast.localPosition = shadowManager.shadowTrasform.transform.position;
        shadowManager.shadowPivotForRaycast.SetParent(shadowManager.shadowTrasform.parent, true);

        RotatingWheels rotatingWheelsShadow;
        // Wheel rotation is stripped from the shadow copy, only from its direct children; the
        // aircraft's own wheels keep turning.
        int shadowChildCount = aircraftShadow.transform.childCount;
        for (int i = 0; i < shadowChildCount; i++)
        {
            GameObject child = aircraftShadow.transform.GetChild(i).gameObject;
            rotatingWheelsShadow = child.GetComponent<RotatingWheels>();
            if (rotatingWheelsShadow != null)
            {
                // Destroy is not allowed outside play mode, so in the editor the component is
                // removed with DestroyImmediate.
                if (Application.isPlaying)
                    Destroy(rotatingWheelsShadow);
                else
                    DestroyImmediate(rotatingWheelsShadow);
            }
        }
    }

    //Adiciona gameobjects nos arrays
    public void addToMeshAvioes(GameObject obj)
    {
        // Appends obj and rebuilds lstMeshsAvioesVetor from scratch. After the third call the
        // array has length 3 and holds the objects in call order. Duplicates and null are stored
        // as given. The other addTo methods follow the same pattern for their own list and array.
        if (lstMeshsAvioes == null)
            lstMeshsAvioes = new ArrayList();

        lstMeshsAvioes.Add(obj);
        lstMeshsAvioesVetor = new GameObject[lstMeshsAvioes.Count];
        for (int i = 0; i < lstMeshsAvioesVetor.Length; i++)
        {
            lstMeshsAvioesVetor[i] = (GameObject)lstMeshsAvioes[i];
        }
    }
    /// <summary>
    /// sounds iterates lstTurbinesVetor, so turbines must be added here before install runs.
    /// </summary>
    public void addToTurbines(GameObject obj)
    {
        if (lstTurbines == null)
            lstTurbines = new ArrayList();

        lstTurbines.Add(obj);
        lstTurbinesVetor = new GameObject[lstTurbines.Count];
        for (int i = 0; i < lstTurbinesVetor.Length; i++)
        {
            lstTurbinesVetor[i] = (GameObject)lstTurbines[i];
        }
    }

    public void addToLights(GameObject obj)
    {
        if (lstLights == null)
            lstLights = new ArrayList();

        lstLights.Add(obj);
        lstLightsVetor = new GameObject[lstLights.Count];
        for (int i = 0; i < lstLightsVetor.Length; i++)
        {
            lstLightsVetor[i] = (GameObject)lstLights[i];
        }
    }
    public void addToRotatingWheels(GameObject obj)
    {
        if (lstRotatingWheels == null)
            lstRotatingWheels = new ArrayList();

        lstRotatingWheels.Add(obj);
        lstRotatingWheelsVetor = new GameObject[lstRotatingWheels.Count];
        for (int i = 0; i < lstRotatingWheelsVetor.Length; i++)
        {
            lstRotatingWheelsVetor[i] = (GameObject)lstRotatingWheels[i];
        }
    }
    public void addToCromo(GameObject obj)
    {
        if (lstCromo == null)
            lstCromo = new ArrayList();

        lstCromo.Add(obj);
        lstCromoVetor = new GameObject[lstCromo.Count];
        for (int i = 0; i < lstCromoVetor.Length; i++)
        {
            lstCromoVetor[i] = (GameObject)lstCromo[i];
        }
    }
    public void addToWindow(GameObject obj)
    {
        if (lstWindow == null)
            lstWindow = new ArrayList();

        lstWindow.Add(obj);
        lstWindowVetor = new GameObject[lstWindow.Count];
        for (int i = 0; i < lstWindowVetor.Length; i++)
        {
            lstWindowVetor[i] = (GameObject)lstWindow[i];
        }
    }

    //Coloca material no objeto para correção de bug no Unity com tranparencia
    private void setMaterialTo(GameObject obj, Material mat)
    {

        //Check for bugs and errors
        if (obj == null || mat == null)
            return;

        //Changes material of object
        Renderer rend = obj.GetComponent<Renderer>();
        // Unity's bool conversion is false when no Renderer is attached, so such objects are left
        // unchanged.
        if (rend)
        {
            rend.sharedMaterial = null;
            rend.material = mat;
        }

    }

    //Remove MeshFilter e MeshRender de um objeto
    public void removeMeshRenderAndFilter(GameObject obj)
    {
        // DestroyImmediate removes both components at once, so later GetComponent calls in the
        // same frame no longer find them. It works in edit mode as well as in play mode.
        MeshFilter mf = obj.GetComponent<MeshFilter>();
        MeshRenderer mr = obj.GetComponent<MeshRenderer>();
        if (mf != null)
            DestroyImmediate(mf);
        if (mr != null)
            DestroyImmediate(mr);
    }

    //Create the trails for the actual aircraft built
    void createTrail(Transform trailParent, string trailName, Material matTrail)
    {
    }

    /// <summary>
    /// Each turbine in lstTurbinesVetor must carry a TGTurbineManager, and this GameObject needs
    /// FlapManager, GearManager and ReverseManager. Each sound object used here must hold an
    /// AudioSource. A null result from any of these is dereferenced and throws.
    /// </summary>
    public void sounds()
    {
        //Capturar as variaves necessarias (sons das turbinas)
        for (int i = 0; i < lstTurbinesVetor.Length; i++)
        {
            GameObject turbine = lstTurbinesVetor[i];
            TGTurbineManager turbineManager = turbine.GetComponent<TGTurbineManager>();

            //Cria os sons que vao ser usados para configuração 
            turbineManager.createSounds();
            //Define os clipes do som
            turbineManager.getTurningOff().clip = engineOFf;
            turbineManager.getStarter().clip = starter;// startud sound
        }

        //Manipula Flaps e configura sons
        FlapManager flapManager = this.GetComponent<FlapManager>();
        flapManager.flapSoundStart = soundFlapStart.GetComponent<AudioSource>();
        flapManager.flapSoundLoop = soundFlapLoop.GetComponent<AudioSource>();
        flapManager.flapSoundEnd = soundFlapEnd.GetComponent<AudioSource>();

        GearManager gearManager = this.GetComponent<GearManager>();
        gearManager.gearSound = soundGear.GetComponent<AudioSource>();
        gearManager.gearSoundEnd = soundDing.GetComponent<AudioSource>();

        ReverseManager reverseManager = GetComponent<ReverseManager>();
        reverseManager.reverseSound = soundReverse.GetComponent<AudioSource>();

    }

    /// <summary>
    /// Places toMove at baseObj's position with this aircraft's rotation, then returns it to its
    /// original parent. Each parent assignment keeps the world pose. Zeroing under baseObj takes
    /// baseObj's position. Zeroing the euler angles under this transform swaps in the aircraft's
    /// rotation without moving it. The last reparent changes only the hierarchy.
    /// </summary>
    private void setToSamePosition(GameObject toMove, GameObject baseObj)
    {
        //Execuata o procedimento para posicionar o objeto
        Transform originalParent = toMove.transform.parent;
        toMove.transform.parent = baseObj.transform;
        toMove.transform.localPosition = Vector3.zero;
        toMove.transform.localEulerAngles = Vector3.zero;
        toMove.transform.parent = this.transform;
        toMove.transform.localEulerAngles = Vector3.zero;
        toMove.transform.parent = originalParent;
    }

    //Elimina chaves do nome do objeto
    private string removeChavesFromName(GameObject obj)
    {
        // Strips square brackets, so "[Gear]" becomes "Gear". The object itself is renamed, not
        // just the returned string.
        obj.name = obj.name.Replace("[", string.Empty);
        obj.name = obj.name.Replace("]", string.Empty);
        return obj.name;
    }

    /// <summary>
    /// Applies the livery to the body and opacity renderers, and to the cockpit renderers when
    /// loadCockpitTextures is true. Textures come from
    /// StreamingAssets/aircraft_textures/&lt;type&gt;/ in the livery, cockpit and set folders. It
    /// needs a TGAircraftInfo on this GameObject and non-null airplane, opacity and cabine;
    /// cabineOpacity is also needed when loadCockpitTextures is true.
    /// </summary>
    public void SetLivery(string liveryName, bool loadCockpitTextures = true, bool hasShadow = true)
    {

        // Memory clear
        if (aircraftDifuseAssetBundleSCA != null)
        {
            aircraftDifuseAssetBundleSCA.Unload(true);
            aircraftDifuseAssetBundleSCA = null;
            mainTexSCA = null;
        }

        GC.Collect();

        liveryName = liveryName.ToLower();

        TGAircraftInfo info = this.gameObject.GetComponent<TGAircraftInfo>();
        string family = info.family;
        family = family.ToLower();
        string aircraftType = "airplane";
        // Selects the bundle folder: rc or helicopter for those types, and airplane for every
        // other value.
        if (info.aircraftType == AircraftPadrao.RemoteControl)
            aircraftType = "rc";
        if (info.aircraftType == AircraftPadrao.Helicopter)
            aircraftType = "helicopter";

        //Pegando os dois Renderer que o esquemao possui

        Renderer airplaneAirplaneMaterials = airplane.GetComponent<Renderer>();
        Renderer airplaneOpacityMaterials = opacity.GetComponent<Renderer>();

        Renderer cabineMaterials = null;
        Renderer cabineOpacityMaterials = null;
        if (loadCockpitTextures)
        {
            cabineMaterials = cabine.GetComponent<Renderer>();
            cabineOpacityMaterials = cabineOpacity.GetComponent<Renderer>();
        }


        //Caregando os materiais que ja tem dif, set, nor
        airplaneAirplaneMaterials.material = Resources.Load<Material>("Aircraft/Materials/DIF_" + family.ToUpper() + "_" + liveryName.ToUpper() + "_airplane");
        airplaneOpacityMaterials.material = Resources.Load<Material>("Aircraft/Materials/DIF_" + family.ToUpper() + "_" + liveryName.ToUpper() + "_opacity");
        airplaneOpacityMaterials.material.SetFloat("_ShadowIntensity", hasShadow ? 0.15f : 0f);
        airplaneOpacityMaterials.material.SetFloat("_Lights", 1);
        airplaneOpacityMaterials.material.SetFloat("_Lights", 1);


        // Getting directory of asset bundle
        string root = Path.Combine(Application.streamingAssetsPath, "aircraft_textures");
        root = Path.Combine(root, aircraftType);
        root = Path.Combine(root, "livery");

        // With family "Jet" and livery "Blue" this gives "dif_jet_blue", used both as the bundle
        // file name and the asset name. The Resources material paths above use the uppercase form,
        // DIF_JET_BLUE.
        string aircraftDifuseName = "dif_" + family + "_" + liveryName;

        // Only load if it isn't loaded yet
        if (aircraftDifuseAssetBundle == null || !aircraftDifuseAssetBundle.Contains(aircraftDifuseName))
        {
            // Unload(true) also destroys textures already taken from the old bundle. mainTex is
            // replaced only if the new file loads.
            if (aircraftDifuseAssetBundle != null)
                aircraftDifuseAssetBundle.Unload(true);

            aircraftDifuseAssetBundle = AssetBundle.LoadFromFile(Path.Combine(root, aircraftDifuseName));
            if (aircraftDifuseAssetBundle != null)
                mainTex = aircraftDifuseAssetBundle.LoadAsset<Texture2D>(aircraftDifuseName);
        }



        airplaneAirplaneMaterials.material.SetTexture("_MainTex", mainTex);
        airplaneOpacityMaterials.material.SetTexture("_MainTex", mainTex);

        //Preencher Material da CABINE
        string cockpitDifuseName = string.Empty;
        if (loadCockpitTextures)
        {

            // Derives the cockpit name from the cockpit material: "Cabine_X1 (Instance)" becomes
            // "cabine_x1 (instance)", then "x1 " after both removals, and "x1" after Trim.
            cockpitDifuseName = cabineMaterials.material.name.ToLower().Replace("(instance)", string.Empty).Replace("cabine_", string.Empty).Trim();

            // Getting directory of asset bundle
            root = Path.Combine(Application.streamingAssetsPath, "aircraft_textures");
            root = Path.Combine(root, aircraftType);
            root = Path.Combine(root, "cockpit");

            // Only load if it isn't loaded yet
            if (cockpitDifuseAssetBundle == null || !cockpitDifuseAssetBundle.Contains(cockpitDifuseName))
            {

                if (cockpitDifuseAssetBundle != null)
                    cockpitDifuseAssetBundle.Unload(true);

                cockpitDifuseAssetBundle = AssetBundle.LoadFromFile(Path.Combine(root, cockpitDifuseName));
                if (cockpitDifuseAssetBundle != null)
                    cockpitMainTex = cockpitDifuseAssetBundle.LoadAsset<Texture2D>(cockpitDifuseName);
            }
            cabineMaterials.material.SetTexture("_MainTex", cockpitMainTex);
            cabineOpacityMaterials.material.SetTexture("_MainTex", cockpitMainTex);

        }

        // Getting directory of asset bundle
        root = Path.Combine(Application.streamingAssetsPath, "aircraft_textures");
        root = Path.Combine(root, aircraftType);
        root = Path.Combine(root, "set");
        // The set bundle is named per family only, so all liveries of a family share it and
        // switching livery does not reload it.
        string setAircraftPath = Path.Combine(root, "set_" + family);
        string setAircraftName = "set_" + family;


        // Only load if it isn't loaded yet
        if (setAircraftAssetBundle == null || !setAircraftAssetBundle.Contains(setAircraftName))
        {

            if (setAircraftAssetBundle != null)
                setAircraftAssetBundle.Unload(true);

            setAircraftAssetBundle = AssetBundle.LoadFromFile(setAircraftPath);
            if (setAircraftAssetBundle != null)
                liverySetTex = setAircraftAssetBundle.LoadAsset<Texture2D>(setAircraftName);
        }

        // Applying livery set texture
        if (liverySetTex != null)
        {
            // The one set texture feeds two properties: _WindowMask on the body material and
            // _LightTex on the opacity material. The cockpit block below does the same with its
            // own texture.
            airplaneAirplaneMaterials.material.SetTexture("_WindowMask", liverySetTex);
            airplaneOpacityMaterials.material.SetTexture("_LightTex", liverySetTex);
        }


        if (loadCockpitTextures)
        {

            // root still points at the set folder here, so the cockpit set bundle is looked up
            // beside the aircraft's, as set_<cockpit name>.
            string setCockpitPath = Path.Combine(root, "set_" + cockpitDifuseName);
            string setCockpitName = "set_" + cockpitDifuseName;

            // Only load if it isn't loaded yet
            if (setCockpitAssetBundle == null || !setCockpitAssetBundle.Contains(setCockpitName))
            {

                if (setCockpitAssetBundle != null)
                    setCockpitAssetBundle.Unload(true);

                setCockpitAssetBundle = AssetBundle.LoadFromFile(setCockpitPath);
                if (setCockpitAssetBundle != null)
                    cockpitSetTex = setCockpitAssetBundle.LoadAsset<Texture2D>(setCockpitName);
            }

            // Applying cockpit set texture
            if (cockpitSetTex != null)
            {
                cabineMaterials.material.SetTexture("_WindowMask", cockpitSetTex);
                cabineOpacityMaterials.material.SetTexture("_LightTex", cockpitSetTex);
            }

        }

        if (space01 != null)
        {

            Renderer spaceAirplaneMaterials = space01.GetComponent<Renderer>();

            // The space01 object always gets the fixed shuttle material and texture, whatever
            // liveryName is.
            spaceAirplaneMaterials.material = Resources.Load<Material>("Aircraft/Materials/DIF_SPACESHUTTLE_DISCOVERY_airplane");

            // Getting directory of asset bundle
            root = Path.Combine(Application.streamingAssetsPath, "aircraft_textures");
            root = Path.Combine(root, aircraftType);
            root = Path.Combine(root, "livery");

            string spaceAircraftDifuseName = "dif_spaceshuttle_discovery";

            // Only load if it isn't loaded yet
            if (aircraftDifuseAssetBundleSCA == null || !aircraftDifuseAssetBundleSCA.Contains(spaceAircraftDifuseName))
            {

                if (aircraftDifuseAssetBundleSCA != null)
                    aircraftDifuseAssetBundleSCA.Unload(true);

                aircraftDifuseAssetBundleSCA = AssetBundle.LoadFromFile(Path.Combine(root, spaceAircraftDifuseName));
                if (aircraftDifuseAssetBundleSCA != null)
                    mainTexSCA = aircraftDifuseAssetBundleSCA.LoadAsset<Texture2D>(spaceAircraftDifuseName);
            }

            spaceAirplaneMaterials.material.SetTexture("_MainTex", mainTexSCA);

        }


        //Configurando coisinhas do Capacete
        for (int childCount = cabine.transform.childCount, c = 0; c < childCount; c++)
        {
            Transform child = cabine.transform.GetChild(c);
            Renderer cockpitOptional = child.GetComponent<Renderer>();
            if (cockpitOptional != null)
            {
                TGHeliceCockpit tghelice = child.GetComponent<TGHeliceCockpit>();
                if (tghelice == null)
                {
                    print("Aplicou em " + cockpitOptional.name);
                    cockpitOptional.material = airplaneAirplaneMaterials.material;
                }
            }
        }
        //Fim
    }

}
