using UnityEngine;

/// <summary>
/// A bitmap-font label; only its colour is set by the game.
/// </summary>
public class UIBitmapFont : MonoBehaviour
{
    public Color color = Color.white;
}
