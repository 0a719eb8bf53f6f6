/// <summary>
/// Has no behaviour; both members are empty.
/// </summary>
[System.Serializable]
public class PropBlur : UnityEngine.MonoBehaviour
{
public PropBlur () {}
public virtual void Main () {}
}
