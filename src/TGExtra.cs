using UnityEngine;

/// <summary>
/// Base of the aircraft's optional moving parts: set up once, then switched on and off.
/// </summary>
public class TGExtra : MonoBehaviour
{
    public virtual void initExtra()
    {
    }

    public virtual void On()
    {
    }

    public virtual void Off()
    {
    }
}
