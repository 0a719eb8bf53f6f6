[System.Serializable]
public partial class IKsolver : UnityEngine.MonoBehaviour
{
public IKsolver () {}
public virtual void Start () {}
public virtual void Update ()
{
// Position is set before LookAt so the part aims from the pivot.
this.transform.position = pivot.position;
this.transform.LookAt(target);
}
public virtual void Main () {}
}
