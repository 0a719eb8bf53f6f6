/*
 * Makes a tutorial arrow pulse with iTween. One tween is started in Start and loops ping-pong
 * between the start pose and a target shifted by Offset. Position mode moves the arrow along world
 * x or y, and Rotation mode changes the z value of the rotation target.
 */
using UnityEngine;

public enum AnimationModes
{
    Horizontal,
    Vertical
}

public enum MovementType
{
    Rotation,
    Position
}

public class TutorialArrowPulse : MonoBehaviour
{

    public AnimationModes animModes;

    Transform rect;

    /// <summary>
    /// The tween's target, built once from the start pose plus Offset.
    /// </summary>
    Vector3 SumOfValue;

    public MovementType movementType;

    /// <summary>
    /// Used as world units in Position mode and added to the z value in Rotation mode.
    /// </summary>
    public float Offset = 2f;
    public float time = 1f;
    public iTween.EaseType easeType = iTween.EaseType.linear;

    // Use this for initialization
    void Start ()
    {
        rect = GetComponent<Transform>();

        switch (movementType)
        {
            case MovementType.Position:
                switch (animModes)
                {
                    case AnimationModes.Horizontal:
                        {
                            // The target's z is 0 rather than the arrow's current z.
                            SumOfValue = new Vector3(rect.position.x + Offset, rect.position.y, 0f);

                            // pingPong runs back and forth between the start and the target, each
                            // leg taking time seconds.
                            iTween.MoveTo(gameObject, iTween.Hash("position", SumOfValue, "time", time, "loopType", "pingPong", "easeType", easeType));
                            break;
                        }

                    case AnimationModes.Vertical:
                        {

                            SumOfValue = new Vector3(rect.position.x, rect.position.y + Offset, 0f);

                            iTween.MoveTo(gameObject, iTween.Hash("position", SumOfValue, "time", time, "loopType", "pingPong", "easeType", easeType));
                            break;
                        }
                }
                break;
            case MovementType.Rotation:
                {
                    SumOfValue = new Vector3(rect.rotation.x, rect.rotation.y, rect.rotation.z + Offset);

                    iTween.RotateTo(gameObject, iTween.Hash("rotation", SumOfValue, "time", time, "loopType", "pingPong", "easeType", easeType));
                }
                break;
        }
    }
}
