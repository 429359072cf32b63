/*
 * Empty MonoBehaviour: its constructor and OnDestroy do nothing.
 */
using UnityEngine;

public class UITutorialWorldMap : MonoBehaviour {

	public UITutorialWorldMap()
    {
	}
	
	public virtual void OnDestroy()
    {
	}
}
