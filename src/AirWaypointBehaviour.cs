/*
 * Keeps a waypoint marker tracking the aircraft: it finds the aircraft transform lazily, re-aims
 * every second, stays 10 units below it, and reports to the manager from SetText when within 250
 * units.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AirWaypointBehaviour : MonoBehaviour {

    Transform target;

    RectTransform myTransform;
    Vector3 tposition;

    TGGameManager gameManager;

    float timer = 0f;
    const float Delay = 1.0f;

    float distToTest = 250;

	// Use this for initialization
	void Start () {
        myTransform = GetComponent<RectTransform>();
        // Squared once to compare with sqrMagnitude: 250 becomes 62500.
        distToTest *= distToTest;
    }
	
	// Update is called once per frame
	void Update () {

        if (target == null)
            target = TGAircraft.aircraftTransform;
        else {

            timer += Time.deltaTime;
            if (timer > Delay) {
                myTransform.LookAt(target);
                myTransform.Rotate(0f, 180f, 0f, Space.Self);
                timer = 0f;
            }

            tposition = myTransform.position;
            tposition.y = target.position.y - 10f;
            myTransform.position = tposition;

            // With height pinned 10 below the aircraft, passing needs a horizontal gap under about
            // 249.8 units; it reports on every frame while in range.
            if ((myTransform.position - target.position).sqrMagnitude < distToTest) {
                gameManager.PassedWaypoint(this);
            }
        }
    }

    public void SetText(string text, TGGameManager manager) {
        GetComponentInChildren<TextMeshProUGUI>().text = text;
        gameManager = manager;
    }
}
