// Stand-in for NGUI's UILabel: the text a label would show. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}
