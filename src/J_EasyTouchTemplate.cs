/*
 * Declares a serializable MonoBehaviour whose only member, Main, does nothing.
 */
using UnityEngine;

using UnityScript;

[System.Serializable]
public class J_EasyTouchTemplate : MonoBehaviour
{
	public virtual void Main() {}
}
