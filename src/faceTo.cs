/*
 * Aligns this object each frame with the orientation of a main-menu camera that is found once by
 * path and shared by all instances.
 */
using UnityEngine;
 
public class faceTo : MonoBehaviour
{
	static Camera m_Camera;
	
	void Start ()
	{
		if (m_Camera == null)
		{
			m_Camera = GameObject.Find ("Environment/MainMenu/Container/Camera/Main Camera").GetComponent<Camera>();
		}
	}
 
	void Update ()
	{
		transform.LookAt (transform.position + m_Camera.transform.rotation * Vector3.forward, m_Camera.transform.rotation * Vector3.up);
	}
}
