/*
 * Flips through totalFrams horizontal texture frames at fps frames per second while the player
 * accelerates in normal state, and hides the renderer otherwise. With 4 frames the x offset cycles
 * 0, 0.25, 0.5, 0.75, then wraps.
 */
using UnityEngine;

public class Acc : MonoBehaviour {

	private int nowFram;
	private float fps = 30.0f;
	public int totalFrams = 4;
	private float time;
	
	private GameObject myObj;
	private Transform myTransform;

	void Awake()
	{
		myObj=gameObject;
		myTransform=transform;
	}
	
	void Update()
	{
		
		if(Player.isAcc&&Player.gameState==Constant.State_Normal)
		{
			myObj.renderer.enabled=true;
			time+=Time.deltaTime;
			if(time>=1.0f/fps)
			{
				myObj.renderer.material.SetTextureOffset("_MainTex",new Vector2(1.0f/totalFrams*nowFram,1.1f));
				nowFram++;
				time=0.0f;
				if(nowFram>= totalFrams)
				{
						nowFram=0;
				}
			}
		}
		else
		{
				myObj.renderer.enabled=false;
		}
	}
}
