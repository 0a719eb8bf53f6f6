using UnityEngine;

/// <summary>
/// Displays objects at night. Requires a Renderer component.
/// </summary>
[RequireComponent(typeof(Renderer))]
public class TOD_RenderAtNight : MonoBehaviour
{
    private Renderer rendererComponent;

    // Use this for initialization
    protected void Start()
    {
        rendererComponent = GetComponent<Renderer>();
        rendererComponent.enabled = TOD_Sky.Instance.IsNight;
    }

    // Update is called once per frame
    protected void Update()
    {
        // Switches on or off at once with no fade. It is checked every frame, so it follows
        // changes in the time of day.
        rendererComponent.enabled = TOD_Sky.Instance.IsNight;
    }
}
