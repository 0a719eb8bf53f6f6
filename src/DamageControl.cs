/*
 * Each frame, marks a wing destroyed and detaches it from its parent once its hinge joint is
 * missing.
 */
using UnityEngine;

[System.Serializable]
public partial class DamageControl : UnityEngine.MonoBehaviour
{
public Transform RightWing;
public Transform LeftWing;
public bool RwDestroyed;
public bool LwDestroyed;
public DamageControl () {}
public virtual void Update ()
{
		if (RightWing.GetComponent<Rigidbody>().GetComponent<HingeJoint>() == null)
		{
			RwDestroyed = true;
			// Unparenting stops the loose wing from following the body's transform, so it moves on
			// its own.
			RightWing.parent = null;

		}
		if (LeftWing.GetComponent<Rigidbody>().GetComponent<HingeJoint>() == null)
		{
			LwDestroyed = true;
			LeftWing.parent = null;
		}
}
public virtual void Main () {}
}
