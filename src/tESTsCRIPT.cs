using UnityEngine;
using TMPro;

/// <summary>
/// Shows the current time scale as text each frame.
/// </summary>
public class tESTsCRIPT : MonoBehaviour {

    public TextMeshProUGUI textt;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        textt.text = Time.timeScale.ToString();
	}
}
