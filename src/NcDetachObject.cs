/*
 * Adds a component to a parent object that keeps a linked object, and passes effect speed changes
 * on to that linked object only when the change comes at runtime.
 */
using UnityEngine;

public class NcDetachObject : NcEffectBehaviour {
	
	public GameObject m_LinkGameObject = null;
	
	public static void Create(GameObject parentObj, GameObject linkObject )
	{
		NcDetachObject component = parentObj.AddComponent<NcDetachObject>();
		component.m_LinkGameObject = linkObject;
	}
	

	/********************************************************************
	 Runtime-adjustable animation functions that can be called externally
	*********************************************************************/
	
	public override void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime)
	{
		if(bRuntime)
			AdjustSpeedRuntime( m_LinkGameObject, fSpeedRate );  // only runtime
	}
}
