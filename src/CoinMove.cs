using UnityEngine;

public class CoinMove : MonoBehaviour
{
    float hight_y = 0;
    float curhight_y = 0;
	// Use this for initialization
	void Start()
    {
        hight_y = 2;
        curhight_y = 0;
	}
	
	// Update is called once per frame
	void Update()
    {
        // Spins 2 degrees about local Y per frame, so the spin rate follows the frame rate.
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + 2, transform.localEulerAngles.z);
    }
}
