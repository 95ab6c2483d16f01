/*
 * Start pins the object to the main camera's bottom-left or bottom-right screen corner, eight
 * units out, according to type.
 */
using System;
using UnityEngine;

using UnityScript;

[System.Serializable]
public class bord : MonoBehaviour
{
	public int type;

	private Camera cam;

	public virtual void Start() {
		cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		// Other type values leave the position unmoved.
		if(type == 1)
			this.transform.position = cam.ScreenToWorldPoint(new Vector3(0,0,8)); 
		else if(type == 2)
			this.transform.position = cam.ScreenToWorldPoint(new Vector3(Screen.width,0,8)); 
	}
	
	public virtual void Main() {}
}
