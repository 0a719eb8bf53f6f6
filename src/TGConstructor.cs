/*
 * Empty MonoBehaviour that declares no fields or methods, so it adds no behavior.
 */
using UnityEngine;
using System.Xml.Serialization;


public class TGConstructor : MonoBehaviour {

}
