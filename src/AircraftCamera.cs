/*
 * Base for aircraft camera views. init runs once the aircraft is on the scene, and alreadyInited
 * returns false only on its first call, so subclasses can skip repeated setup.
 */
using UnityEngine;

public abstract class AircraftCamera : TGAircraftDependency {
	public int index;
	[HideInInspector]
	private bool inited = false;

	public abstract void init ();
	public abstract void enable ();
	public abstract void disable ();

	public override void aircraftOnScene(){
		init ();
	}

	public bool alreadyInited() {
		bool inited = this.inited;
		this.inited = true;
		return inited;
	}

}
