/*
 * Shows or hides a light by scaling its transform to one or zero. In Blinking mode turnOn and
 * turnOff schedule each other, on for 0.1 s and off for 1.2 s, a 1.3 s cycle. The first turnOn
 * waits a delay chosen from the object's name, so beacons flash out of step. AlwaysOn and
 * AlwaysOff settle into one state, with each turn method calling the other when the mode demands
 * it.
 */
using UnityEngine;

public class LightBlinkingHelicopter : MonoBehaviour {

    float startDelay;

    public LightBlinkingType blinkingType;

    float timeOn = 0.1f;                
    float timeOff = 1.2f;

    Transform MyTransform;

    public enum LightBlinkingType
    {
        Blinking,
        AlwaysOn,
        AlwaysOff
    }

    void Start()
    {
        timeOn = 0.1f;                
        timeOff = 1.2f;
        MyTransform = GetComponent<Transform>();
        // Names not listed, including the two cases with no body, keep a delay of 0; within the
        // 1.3 s cycle, top and bottom flash 0.15 s apart.
        switch (this.gameObject.name)
        {
        case "BEACON_TOP":
            startDelay = 0;
            break;
        case "BEACON_BOTTOM":
            startDelay = 0.15f;
            break;
        case "BEACON_RUDDER":
            startDelay = 0.5f;
            break;
        case "BEACON_BACK":
            startDelay = 0.65f;
            break;
        case "BEACON_LANDING_LEFT":
            startDelay = 0.9f;
            break;
        case "BEACON_LANDING_RIGHT":
            startDelay = 0.8f;
            break;
            
        case "RED_LIGHT":
            break;
            
        case "GREEN_LIGHT":
            break;
            
        }
        StartLight();
    }
    
    public void StartLight()
    {
        switch (blinkingType)
        {
            case LightBlinkingType.Blinking:
                // Cancelling first keeps a repeated StartLight call from stacking a second pending
                // turnOn.
                CancelInvoke("turnOn");
                Invoke("turnOn", startDelay);
            break;
            case LightBlinkingType.AlwaysOn:
                turnOn();
            break;
            case LightBlinkingType.AlwaysOff:
                turnOff();
            break;
        }
    }

    void turnOn()
    {
        MyTransform.localScale = Vector3.one;

        switch (blinkingType)
        {
		case LightBlinkingType.Blinking:
            CancelInvoke("turnOff");
            Invoke("turnOff", timeOn);
			break;
        case LightBlinkingType.AlwaysOn:
                //nothing
        break;
        case LightBlinkingType.AlwaysOff:
            turnOff();
        break;
        }
    }

    void turnOff()
    {
        MyTransform.localScale = Vector3.zero;

        switch (blinkingType)
        {
            case LightBlinkingType.Blinking:
                CancelInvoke("turnOn");
                Invoke("turnOn", timeOff);
                break;
            case LightBlinkingType.AlwaysOn:
                turnOn();
                break;
            case LightBlinkingType.AlwaysOff:
                //nothing
                break;
        }
    }
}
