// Stand-in for NGUI's UISprite: how much of a filled sprite would show (0 to 1). Nothing is drawn.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public float fillAmount = 1;
}
