/*
 * Keeps this game object alive across scene loads from Awake; Main does nothing.
 */
using UnityEngine;

using UnityScript;

[System.Serializable]
public class dontdestroy : MonoBehaviour
{
	public virtual void Awake() { DontDestroyOnLoad(this.gameObject); }
	
	public virtual void Main() {}
}
