using UnityEngine;

/// <summary>
/// The aircraft's wreck state and its sparks. A hit on the airframe faster than maxImpactSpeed
/// wrecks the aircraft and fails the mission.
/// </summary>
public class TGDestroyAircraft : MonoBehaviour
{
    public bool isAirplaneDead;
    public float maxImpactSpeed = 20f;
    public GameObject[] sparks = new GameObject[0];
    public GameObject explosion;

    public void updateSparkePosition(int index, Vector3 position, bool active)
    {
        if (index < 0 || index >= sparks.Length || sparks[index] == null)
            return;
        sparks[index].transform.position = position;
        sparks[index].SetActive(active);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.relativeVelocity.magnitude > maxImpactSpeed)
            destroyAirplane();
    }

    public void destroyAirplane()
    {
        if (isAirplaneDead)
            return;
        isAirplaneDead = true;
        if (explosion != null)
            explosion.SetActive(true);
        if (TGAircraftFacade.hudControls != null)
            TGAircraftFacade.setMissionFailed();
    }
}
