/*
 * When enabled, fills each top label with the matching ScoreList entry divided by 4.
 */
using UnityEngine;

public class TopUi : MonoBehaviour {

	public UILabel[] top_Label;
	// Use this for initialization
	void OnEnable () {
		
		for(int i=0;i<top_Label.Length;i++)
		{
			top_Label[i].text=(A_GameMessage.ScoreList[i]/4).ToString();		
		}
	}
	
}
