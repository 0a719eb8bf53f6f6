/*
 * Empty component whose only effect is to require a Canvas and a CanvasScaler on its GameObject.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(CanvasScaler))]
public class TGCanvasResizer : MonoBehaviour {

}
