[System.Serializable]
public partial class IKsolver : UnityEngine.MonoBehaviour
{
public UnityEngine.Transform pivot;
public UnityEngine.Transform target;
public IKsolver () {}
public virtual void Start () {}
public virtual void Update ()
{
// Pins this object to the pivot first, then turns its forward axis toward the target, so it spans
// from pivot to target.
this.transform.position = pivot.position;
this.transform.LookAt(target);
}
public virtual void Main () {}
}
