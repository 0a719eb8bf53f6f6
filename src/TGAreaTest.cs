using UnityEngine;

/// <summary>
/// Logs the area and volume of this object's mesh, measured with its transform.
/// </summary>
public class TGAreaTest : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

        MeshFilter mf = GetComponent<MeshFilter>();

        float area=TGStaticsAndTools.AreaOfAMesh(mf.mesh,mf.transform);
        float volume = TGStaticsAndTools.VolumeOfMesh(mf.mesh, mf.transform);

        Debug.Log("Area: "+area);
        Debug.Log("Volume: " + volume);

    }

}
