using UnityEngine;

/// <summary>
/// Every Unity message here is empty, so the component does nothing by itself.
/// </summary>
public class EffectScriptSample : NcEffectBehaviour
{ 
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void FixedUpdate()
	{
	}

	public void LateUpdate() 
	{
	}
	
	void OnDrawGizmos()
	{
	}
}
