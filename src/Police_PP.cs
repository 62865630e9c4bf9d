/*
 * Knocks AI riders and AI cars (found by the root tag AI_Car) that touch this trigger flying in a
 * random direction, without the game-state or invincibility checks that Player_PP applies.
 */
using UnityEngine;

public class Police_PP : MonoBehaviour {
	
	void OnTriggerEnter(Collider other)
	{
		
		if(other.tag == "AI" || other.transform.root.tag == "AI_Car")
		{
			
				// Int Random.Range gives -1 or 0, so each side is equally likely.
				float i = UnityEngine.Random.Range(-1,1);
				
				if(other.tag == "AI")
				{
					if(i>=0)
					{
						other.transform.GetComponent<AiController>().fly_fangxiang = 1;
					}else
					{
						other.transform.GetComponent<AiController>().fly_fangxiang = -1;
					}
					
					other.transform.GetComponent<AiController>().fly=true;
					
				}else
				{
					
					
					if(i>=0)
					{
						other.transform.root.GetComponent<Ai_CarController>().fly_fangxiang = 1;
					}else
					{
						other.transform.root.GetComponent<Ai_CarController>().fly_fangxiang = -1;
					}
					
					other.transform.root.GetComponent<Ai_CarController>().fly=true;
				}
			
		}
		
	}
	
}
