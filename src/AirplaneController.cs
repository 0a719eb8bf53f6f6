/*
 * Drives an aircraft's control-surface meshes and its clip-based animations from input values
 * written by other code. aircraftOnScene collects rigidbodies and slices the Take 001 clip into
 * named sub-clips. Outside menu scenes it also schedules a rewind of four of those clips. It then
 * polls updateFirstRotations every 0.1 s to record each surface's rest rotation. FixedUpdate does
 * nothing until the left-aileron rest array exists. After that it eases the axis values toward the
 * inputs and sets each mesh to its rest rotation plus a deflection about a fixed axis. Spoilers
 * ramp from spoilersON and, on the ground, also rise on the side of a large aileron input.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class AirplaneController : TGAircraftDependency {
	
	public bool spoilersON = false;
	public float hudRudderAxisTrim;
	public float hudElevatorTrim;
	public float hudFuelBalance;
	
	private ArrayList aircraftRigidybody;
	private ShadowManager shadowManager;
	
	//VARIÁVEIS - variáveis que definem a geometria dos aviões
	public GameObject[] aileronsLeft;
	public GameObject[] aileronsRight;
	public GameObject[] elevatorsLeft;
	public GameObject[] elevatorsRight;
	public GameObject[] rudders;
	
	public GameObject[] spoilersLeft;
	public GameObject[] spoilersRight;
	
	/// <summary>
	/// Paired with animationTimes by index: each name becomes a sub-clip of Take 001, so
	/// animationTimes needs at least as many entries.
	/// </summary>
	public string[] animationNames;
	public float[] animationTimes;
	
	//Posições iniciais dos aileronsLeft
	private Vector3[] aileronsLeftFirstRotation;
	
	//Posições iniciais dos aileronsRight
	private Vector3[] aileronsRightFirstRotation;
	
	//Posições iniciais dos elevatorsLeft
	private Vector3[] elevatorsLeftFirstRotation;
	
	//Posições iniciais dos elevatorsRight
	private Vector3[] elevatorsRightFirstRotation;
	
	//Posições iniciais dos rudders
	private Vector3[] ruddersFirstRotation;
	
	//Posições iniciais dos spoilersLeft
	private Vector3[] spoilersLeftFirstRotation;
	
	//Posições iniciais dos spoilersRight
	private Vector3[] spoilersRightFirstRotation;

	/* Vetores que definem as rotações nos eixos X, Y e Z
	 * aileronsAxis = eixos de rotação dos ailerons (esquerdo e direito juntos)
	 * elevatorAxis = eixos de rotação do elevator(esquerdo e direito juntos)
	 * rudderAxis = eixo de rotação do rudder
	 * spoilerAxis = eixo de rotação do spoiler
	 */
	public Vector3 aileronAxis;
	public Vector3 elevatorAxis;
	public Vector3 rudderAxis;
	public Vector3 spoilersAxis;
	
	//Amplitudes maximas que os aileronsLeft podem chegar
	public float surfaceMaxAngle;
	public float rudderMaxAngle;
	public float spoilerMaxAngle;
	
	//Variáveis que são manipuladas pelo input do usuário e que definem a inclinação dos aileronsLeft
	public float axisAileron;
	public float axisRudder;
	public float axisElevator;
	
	// Spoiler 
	
	private float axisSpoilerLeft;
	private float axisSpoilerRight;
	/// <summary>
	/// Upper limit for both spoiler axes, stepped by 0.1 per fixed step toward 1 while spoilers are
	/// on and toward 0.8 while off.
	/// </summary>
	private float maxSpoilerAmplitude;
    //FIM VARIÁVEIS MOVIMENTAÇÃO DAS SUPERFÍCIES


	public GameObject terreno;
	
	/// <summary>
	/// Raw targets written by other code; FixedUpdate eases axisAileron, axisElevator and
	/// axisRudder toward them instead of using them directly.
	/// </summary>
	public float inputAileron;
	public float inputElevator;
	public float inputRudder;
	
	/// <summary>
	/// Extra deflections, in fractions of the max angle, added to the eased axis before scaling:
	/// axisElevator 0.2 plus 0.1 with surfaceMaxAngle 20 gives 6 degrees.
	/// </summary>
	public float elevatorLeftPlusDeflection;
	public float elevatorRightPlusDeflection;
	public float rudderLeftPlusDeflection;
	public float rudderRightPlusDeflection;

	public Vector3 aircraftDesloc;

	public Animation aircraftAnimation;

	public override void aircraftOnScene()
	{	
		aircraftRigidybody = new ArrayList ();
		aircraftRigidybody.Add (gameObject.GetComponent<Rigidbody>());
		Rigidbody [] allRigis = gameObject.GetComponentsInChildren<Rigidbody>();
		for (int i = 0; i < allRigis.Length; i++) {
			aircraftRigidybody.Add(allRigis[i]);
		}
		
		// Copies the inspector spoiler state into the shared aircraft so both start out agreeing.
		TGAircraft.aircraft.spoilersOn = spoilersON;

		// Any scene whose lowercase name contains "menus" plays the Gear clip at once instead of
		// scheduling the rewind.
		if(SceneManager.GetActiveScene().name.ToLower().IndexOf("menus") >= 0)
		{
			createAnimationforMenu();

		}else
		{
			createAnimations();
			Invoke("rewindAllAnim", 1f);

		}

		// Rest rotations are polled every 0.1 s, starting after 0.1 s, because FixedUpdate moves
		// nothing until the left-aileron rest array exists.
		InvokeRepeating ("updateFirstRotations", 0.1f, 0.1f);
		Invoke ("calibrateAccelerometer", 2f);
		shadowManager = GameObject.FindObjectOfType<ShadowManager> ();

	}

	public void createAnimationforMenu()
	{
		createAnimations();
		// The Gear state exists only if animationNames contains it, since createAnimations builds
		// the named clips from that list.
		aircraftAnimation.Play("Gear");
	}
	
	private void calibrateAccelerometer() {
		CalibrationManager.Calibrate ();
	}
	
	private void createClip(Animation anim, string name, int keyInit, int keyFinal, float speed, int layer, WrapMode mode)
	{
		// Copies frames keyInit to keyFinal of Take 001 into a new state; zero weight plus the
		// Stop leave it registered but not posing the model until it is played.
		anim.AddClip(anim["Take 001"].clip, name, keyInit, keyFinal, false);
		anim[name].wrapMode = mode;
		anim[name].weight = 0.0f;
		anim[name].layer = layer;
		anim[name].blendMode = AnimationBlendMode.Blend;
		anim[name].enabled = true;
		anim[name].speed = speed;
		anim.Stop(name);


	}
	
	private void createAnimations()
	{
		// Take 001 plays at zero weight on layer 0, so it runs without adding a pose of its own.
		aircraftAnimation["Take 001"].weight = 0f;
		aircraftAnimation["Take 001"].blendMode = AnimationBlendMode.Blend;
		aircraftAnimation["Take 001"].layer = 0;
		aircraftAnimation.Play("Take 001");

		// Frames 0 to 2 become an additive looping clip played at full weight.
		createClip(aircraftAnimation, "Loop", 0, 2, 1.0f, 0, WrapMode.Loop);
		aircraftAnimation ["Loop"].wrapMode = WrapMode.Loop;
		aircraftAnimation ["Loop"].blendMode = AnimationBlendMode.Additive;
		aircraftAnimation ["Loop"].weight = 1f;
		
		aircraftAnimation.Play("Loop");
		
		
		int initClip = 3;
		
		for(int i = 0; i < animationNames.Length; i++)
		{
			// Each name gets a 30-frame slot on layer i+1 at speed animationTimes[i]: i = 0 takes
			// frames 3 to 29, i = 1 frames 30 to 59, i = 2 frames 60 to 89.
			createClip(aircraftAnimation, animationNames[i], initClip, 30 * (i + 1) - 1, animationTimes[i], i + 1, WrapMode.Once);
			initClip = 30 * (i + 1);
		}

	}

	private void rewindAllAnim()
	{
		// Flaps, Gear, Reverse and Wing must all be in animationNames. Each is replayed at speed
		// -0.01, running backward at 1% speed until updateTimes resets it 1 s later.
		aircraftAnimation ["Flaps"].normalizedTime = 1f;
		aircraftAnimation ["Flaps"].speed = -0.01f;
		aircraftAnimation.Stop ("Flaps");
		aircraftAnimation.Play ("Flaps");
		
		aircraftAnimation ["Gear"].normalizedTime = 1f;
		aircraftAnimation ["Gear"].speed = -0.01f;
		aircraftAnimation.Stop ("Gear");
		aircraftAnimation.Play ("Gear");
		
		aircraftAnimation ["Reverse"].normalizedTime = 1f;
		aircraftAnimation ["Reverse"].speed = -0.01f;
		aircraftAnimation.Stop ("Reverse");
		aircraftAnimation.Play ("Reverse");
		
		aircraftAnimation ["Wing"].normalizedTime = 1f;
		aircraftAnimation ["Wing"].speed = -0.01f;
		aircraftAnimation.Stop ("Wing");
		aircraftAnimation.Play ("Wing");
		
		Invoke ("updateTimes", 1f);
	}
	
	private void updateTimes()
	{
		// Retries every 0.2 s while the Animation or any of the four states is missing.
		if (aircraftAnimation == null) {
			Invoke ("updateTimes", 0.2f);
			return;
		}
		
		AnimationState[] anim = new AnimationState[4];
		anim[0] = aircraftAnimation ["Flaps"];
		anim[1] = aircraftAnimation ["Gear"];
		anim[2] = aircraftAnimation ["Reverse"];
		anim[3] = aircraftAnimation ["Wing"];
		
		for(int i = 0; i < anim.Length; i++)
		{
			if(anim[i] == null)
			{
				Invoke("updateTimes", 0.2f);	
				return;
			}
			
			// Time 0 puts each of the four states at the start of its clip.
			anim[i].normalizedTime = 0f;
		}
		
		for(int i = 0; i < animationNames.Length; i++)
		{
			// Restores the forward speeds that rewindAllAnim replaced with -0.01.
			aircraftAnimation[animationNames[i]].speed = animationTimes[i];
		}
	}
	
	/*
	 * PROCESSES FIRST - calcula a movimentação das mesh surfaces dos aviões
	 */
	
	void FixedUpdate () {
		
		/*
		 * Se o avião ainda não tiver sido montado então nem faz nada
		 */
		if(aileronsLeftFirstRotation != null)
		{
			// Lerp uses t = deltaTime * 5, so at a 0.02 s fixed step t = 0.1 and each step closes
			// 10% of the gap; only the aileron target is clamped to ±1.
			axisElevator = Mathf.Lerp(axisElevator, inputElevator, Time.deltaTime * 5f);
			axisAileron = Mathf.Lerp(axisAileron, Mathf.Clamp(inputAileron, -1f, 1f), Time.deltaTime * 5f);
			axisRudder = Mathf.Lerp(axisRudder, inputRudder, Time.deltaTime * 5f);

			// Left ailerons get the negated angle so the two sides move in opposite directions:
			// axisAileron 0.5 with surfaceMaxAngle 20 gives -10 on the left and +10 on the right.
			moveControlSurface(aileronsLeft, aileronsLeftFirstRotation, aileronAxis, -axisAileron * surfaceMaxAngle);
			moveControlSurface(aileronsRight, aileronsRightFirstRotation, aileronAxis, axisAileron * surfaceMaxAngle);
			// Even-index rudder meshes take rudderLeftPlusDeflection and odd-index ones take
			// rudderRightPlusDeflection.
			moveControlSurfaceRudder(rudders, ruddersFirstRotation, rudderAxis, (axisRudder * rudderMaxAngle) + (rudderLeftPlusDeflection * rudderMaxAngle), ((axisRudder * rudderMaxAngle) + (rudderRightPlusDeflection * rudderMaxAngle)));
			moveControlSurface(elevatorsLeft, elevatorsLeftFirstRotation, elevatorAxis, (axisElevator * surfaceMaxAngle) + (elevatorLeftPlusDeflection * surfaceMaxAngle));
			moveControlSurface(elevatorsRight, elevatorsRightFirstRotation, elevatorAxis, (axisElevator * surfaceMaxAngle) + (elevatorRightPlusDeflection * surfaceMaxAngle));
			
			/*Spoiler Processing*/
			

			if (spoilersON) {
				// Spoilers extend 0.01 per fixed step when on and retract 0.02 when off, so going
				// from 0 to 1 takes 100 steps and going back takes 50.
				axisSpoilerLeft = axisSpoilerLeft + 0.01f;
				axisSpoilerRight = axisSpoilerRight + 0.01f;

			}
			else {
				axisSpoilerLeft = axisSpoilerLeft - 0.02f;
				axisSpoilerRight = axisSpoilerRight - 0.02f;
			} 

			// On the ground, an aileron input beyond ±0.2 adds 0.05 to the left spoiler when
			// negative or the right one when positive. That outpaces the 0.02 retract for a net
			// +0.03 per step.
			if (Mathf.Abs (axisAileron) >= 0.2f && TGAircraft.aircraft.wheelsManager.isGrounded())
			{
				axisSpoilerLeft = axisAileron < 0f ? axisSpoilerLeft + 0.05f : axisSpoilerLeft;
				axisSpoilerRight = axisAileron > 0f ? axisSpoilerRight + 0.05f : axisSpoilerRight;
			}

			// With spoilers off, a starting value of 0 snaps straight to 0.8 because it is not
			// above 0.8.
			maxSpoilerAmplitude = spoilersON ? (maxSpoilerAmplitude < 1f ? maxSpoilerAmplitude + 0.1f : 1f) : (maxSpoilerAmplitude > 0.8f ? maxSpoilerAmplitude - 0.1f : 0.8f);
			// Clamps each spoiler axis to the range 0 to maxSpoilerAmplitude.
			axisSpoilerLeft = axisSpoilerLeft >= maxSpoilerAmplitude ? maxSpoilerAmplitude : axisSpoilerLeft <= 0f ? 0f : axisSpoilerLeft;
			axisSpoilerRight = axisSpoilerRight >= maxSpoilerAmplitude ? maxSpoilerAmplitude : axisSpoilerRight <= 0f ? 0f : axisSpoilerRight;
			
			moveControlSurface(spoilersLeft, spoilersLeftFirstRotation, spoilersAxis, axisSpoilerLeft * spoilerMaxAngle);
			moveControlSurface(spoilersRight, spoilersRightFirstRotation, spoilersAxis, axisSpoilerRight * spoilerMaxAngle);
			
			/*Fim do processamento do Spoiler*/
		}	
	}

	/*
	 * Makes control surface movement (first rotation + vector3 axis * deflection
	 */
	public void moveControlSurfaceRudder(GameObject[] surface, Vector3[] firstRotation, Vector3 axis, float deflectionLeft, float deflectionRight)
	{
		// firstRotation is indexed by mesh position, so it must hold at least as many entries as
		// surface.
		if(surface == null || firstRotation == null)
			return;
		
		if(surface.Length == 0 || firstRotation.Length == 0)
			return;
		
		
		
		for(int i = 0; i < surface.Length; i++)
		{
			Transform mesh = surface[i].transform;
			// Resetting to the rest rotation before Rotate makes each deflection absolute rather
			// than adding up over frames; Rotate with no Space argument turns about the local
			// axis.
			mesh.localEulerAngles = firstRotation[i];
			if(i % 2 == 0)
				mesh.Rotate(axis, deflectionLeft);
			else
				mesh.Rotate(axis, deflectionRight);

		}		
	}

	/// <summary>
	/// Same effect as setSpoilerOn: FixedUpdate reads spoilersON, and the shared aircraft flag is
	/// updated to match.
	/// </summary>
	public void setSpoilerHud(bool status) {
		spoilersON = status;
		TGAircraft.aircraft.spoilersOn = spoilersON;
	}

	public void setSpoilerOn(bool state) {
		spoilersON = state;
		TGAircraft.aircraft.spoilersOn = spoilersON;
	}

	/// <summary>
	/// Same reset-then-rotate scheme as moveControlSurfaceRudder, but with one angle for every
	/// mesh.
	/// </summary>
	public void moveControlSurface(GameObject[] surface, Vector3[] firstRotation, Vector3 axis, float deflection)
	{
		if(surface == null || firstRotation == null)
		{
			
			return;
		}
		
		if(surface.Length == 0 || firstRotation.Length == 0)
		{
			
			return;
		}
		
		
		
		for(int i = 0; i < surface.Length; i++)
		{
			Transform mesh = surface[i].transform;
			mesh.localEulerAngles = firstRotation[i];
			mesh.Rotate(axis, deflection);
		}		
	}

	private void initVetor(GameObject[] surface, Vector3[] fisrt)
	{
		if(surface != null && surface.Length > 0)
		{
			fisrt = new Vector3[surface.Length];
			for(int i = 0; i < surface.Length; i++)
			{
				fisrt[i] = surface[i].transform.localEulerAngles;
			}
		}
	}
	
	private void updateFirstRotations()
	{		
		//Reinit vectors of first rotations
		if(aileronsLeft != null && aileronsLeft.Length > 0)
		{
			// Polling stops only once left ailerons exist; until then each pass still captures the
			// other surface groups.
			CancelInvoke("updateFirstRotations");
			
			// FixedUpdate's guard checks this array, so surfaces start moving only after this
			// pass.
			aileronsLeftFirstRotation = new Vector3[aileronsLeft.Length];
			for(int i = 0; i < aileronsLeft.Length; i++)
			{
				aileronsLeftFirstRotation[i] = aileronsLeft[i].transform.localEulerAngles;
			}
		}
		
		
		if(aileronsRight != null && aileronsRight.Length > 0)
		{
			aileronsRightFirstRotation = new Vector3[aileronsRight.Length];
			for(int i = 0; i < aileronsRight.Length; i++)
			{
				aileronsRightFirstRotation[i] = aileronsRight[i].transform.localEulerAngles;
			}
		}
		
		
		if(elevatorsLeft != null && elevatorsLeft.Length > 0)
		{
			elevatorsLeftFirstRotation = new Vector3[elevatorsLeft.Length];
			for(int i = 0; i < elevatorsLeft.Length; i++)
			{
				elevatorsLeftFirstRotation[i] = elevatorsLeft[i].transform.localEulerAngles;
			}
		}
		
		
		if(elevatorsRight != null && elevatorsRight.Length > 0)
		{
			elevatorsRightFirstRotation = new Vector3[elevatorsRight.Length];
			for(int i = 0; i < elevatorsRight.Length; i++)
			{
				elevatorsRightFirstRotation[i] = elevatorsRight[i].transform.localEulerAngles;
			}
		}
		
		
		if(rudders != null && rudders.Length > 0)
		{
			ruddersFirstRotation = new Vector3[rudders.Length];
			for(int i = 0; i < rudders.Length; i++)
			{
				ruddersFirstRotation[i] = rudders[i].transform.localEulerAngles;
			}
		}
		
		
		if(spoilersLeft != null && spoilersLeft.Length > 0)
		{
			spoilersLeftFirstRotation = new Vector3[spoilersLeft.Length];
			for(int i = 0; i < spoilersLeft.Length; i++)
			{
				spoilersLeftFirstRotation[i] = spoilersLeft[i].transform.localEulerAngles;
			}
		}
		
		
		if(spoilersRight != null && spoilersRight.Length > 0)
		{
			spoilersRightFirstRotation = new Vector3[spoilersRight.Length];
			for(int i = 0; i < spoilersRight.Length; i++)
			{
				spoilersRightFirstRotation[i] = spoilersRight[i].transform.localEulerAngles;
			}
		}
	}
	
}
