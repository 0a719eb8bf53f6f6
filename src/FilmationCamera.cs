/*
 * Moves this object with the numeric keypad each frame, in its own local axes: 4 and 6 move left
 * and right, 2 and 8 move back and forward, and 3 and 9 move down and up.
 */
using UnityEngine;

[System.Serializable]
public class FilmationCamera : UnityEngine.MonoBehaviour
{
public FilmationCamera () {}
public virtual void Update ()
{
		Transform camera = this.transform;
		int increment = 10;
		
		if (Input.GetKey(KeyCode.Keypad0))
		{
			// Holding keypad 0 raises speed from 10 to 42 units per second, and keys held together
			// add up.
			increment = 42;
		}
		if (Input.GetKey(KeyCode.Keypad4))
		{
			camera.Translate(-Vector3.right*increment*Time.deltaTime);
		}
		if (Input.GetKey(KeyCode.Keypad6))
		{
			camera.Translate(Vector3.right*increment*Time.deltaTime);
		}
		if (Input.GetKey(KeyCode.Keypad2))
		{
			camera.Translate(-Vector3.forward*increment*Time.deltaTime);
		}
		if (Input.GetKey(KeyCode.Keypad8))
		{
			camera.Translate(Vector3.forward*increment*Time.deltaTime);
		}
		if (Input.GetKey(KeyCode.Keypad3))
		{
			camera.Translate(-Vector3.up*increment*Time.deltaTime);
		}
		if (Input.GetKey(KeyCode.Keypad9))
		{
			camera.Translate(Vector3.up*increment*Time.deltaTime);
		} 
}
public virtual void Main () {}
}
