using UnityEngine;

/// <summary>
/// The engine panel: each engine's rpm spools up to runRpm while its switch is on and down to 0
/// while it is off, at spoolRate rpm per second.
/// </summary>
public class TGEngineStarter : MonoBehaviour
{
    public TGButtonSwitch[] switches = new TGButtonSwitch[0];
    public float[] rpms = new float[0];
    public float runRpm = 100f;
    public float spoolRate = 20f;

    private void Update()
    {
        if (switches.Length == 0)
            switches = GetComponentsInChildren<TGButtonSwitch>(true);
        if (rpms.Length != switches.Length)
            rpms = new float[switches.Length];
        for (int i = 0; i < rpms.Length; i++)
            rpms[i] = Mathf.MoveTowards(rpms[i], switches[i].isOn ? runRpm : 0f, spoolRate * Time.deltaTime);
    }
}
