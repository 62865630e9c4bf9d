/*
 * Keeps a stream of pooled vehicles ahead of the player by taking objects from ObjectPool.self and
 * placing them further along world z. Start fills both quotas in one pass. Each frame, addAi and
 * addAi_Car each add at most one object while the count of active objects with their tag is below
 * quota. OldAi holds the last vehicle placed, and every new spawn is set relative to its z, so
 * spawns form a chain ahead of the player. A police object is added only when none is active and
 * policceTime has reached 10 seconds. Player.player_car and ObjectPool.self must exist before
 * Start runs.
 */
using UnityEngine;

public class AiManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; Ai_CarController reads disAwake through it.
	/// </summary>
	public static AiManager self;
	/// <summary>
	/// Only the lengths of AI and AI_Car are used, to choose pool keys; initAi returns early if
	/// either array is empty.
	/// </summary>
	public GameObject[] AI;
	public GameObject[] AI_Car;
	public int motoAiCounts;
	public int CarAiCounts;
	GameObject newAi;
	/// <summary>
	/// The last vehicle placed; the next spawn's z is measured from it.
	/// </summary>
	GameObject OldAi;
	/// <summary>
	/// Gap in z added beyond OldAi for each new spawn.
	/// </summary>
	public float dis;
	public float disAwake;
	public GameObject AIS;

	GameObject myObj;
	Transform myTransform;

	/// <summary>
	/// Counts up only in State_Normal and is reset to zero when a police object spawns.
	/// </summary>
	float policceTime = 0;
	GameObject police;

	void Awake()
	{
		self = this;

		myObj = gameObject;
		myTransform = transform;
		AIS.gameObject.SetActiveRecursively(false);
	}

	// Use this for initialization
	void Start()
	{
		initAi();
	}
	
	// Update is called once per frame
	void Update()
	{
		if(Player.gameState == Constant.State_Normal)
		{
			policceTime += Time.deltaTime;
		}

		addAi();

		addAi_Car();

		AddPolice();
	}

	/// <summary>
	/// Inits the ai.
	/// </summary>
	void initAi()
	{
		policceTime = 0;

		if(AI.Length < 1) return;

		if(AI_Car.Length < 1) return;

		OldAi = Player.player_car;

		int a = 0;
		int b = 0;

		for(int i = 0; i < motoAiCounts + CarAiCounts; i ++)
		{
			// Random.Range with ints excludes its maximum, so this draws 1..total and picks a car
			// with chance CarAiCounts/total; with 3 and 2 the draws 4 and 5 pick a car.
			if(Random.Range(1,(motoAiCounts + CarAiCounts + 1)) > motoAiCounts)
			{
				// Once one quota is full, the draw falls through to the other kind, so the loop
				// yields exactly motoAiCounts "AI_" keys and CarAiCounts "AI_1" keys.
				if(b == CarAiCounts)
				{
					int rd = Random.Range(1,AI.Length + 1);
					newAi =  ObjectPool.self.getObject("AI_" + rd);
					a++;
				}
				else
				{
					// rd runs from 1 to AI_Car.Length - 1; for a length of 4, the keys are "AI_11"
					// to "AI_13".
					int rd = Random.Range(1,AI_Car.Length + 1 - 1);
					newAi =  ObjectPool.self.getObject("AI_1" + rd);
					// Range(0,4) gives 0 to 3, so about one car in four gets isAi and steers
					// toward the player.
					if(Random.Range(0,4) == 1)
					{
						newAi.transform.GetComponent<Ai_CarController>().isAi = true;
					}
					else
					{
						newAi.transform.GetComponent<Ai_CarController>().isAi = false;
					}
					b++;
				}
			}
			else if(a == motoAiCounts)
			{
				int rd = Random.Range(1,AI_Car.Length + 1 - 1);
				newAi =  ObjectPool.self.getObject("AI_1" + rd);
				if(Random.Range(0,4) == 0)
				{
					newAi.transform.GetComponent<Ai_CarController>().isAi = true;
				}
				else
				{
					newAi.transform.GetComponent<Ai_CarController>().isAi = false;
				}
				b++;
			}
			else
			{
				int rd = Random.Range(1,AI.Length + 1);
				newAi =  ObjectPool.self.getObject("AI_" + rd);
				a++;
			}

			newAi.transform.parent = null;

			if(i == 0)
			{
				// x is a whole number from -14 to 13; the first spawn is placed dis beyond the
				// player car.
				newAi.transform.position =  new Vector3(Random.Range(-14,14),Player.player_car.transform.position.y,OldAi.transform.position.z + dis * 1);
			}
			else
			{
				newAi.transform.position =  new Vector3(Random.Range(-14,14),Player.player_car.transform.position.y,OldAi.transform.position.z + dis);
			}
			newAi.SetActiveRecursively(true);
			OldAi = newAi;
		}
	}


	void addAi()
	{
		GameObject[] ai = GameObject.FindGameObjectsWithTag("AI");
		if(ai.Length < motoAiCounts) 
		{
			int rd = Random.Range(1,AI.Length + 1);
			newAi =  ObjectPool.self.getObject("AI_" + rd);
			
			newAi.transform.parent = null;

			// If OldAi is less than 300 ahead of the player, 300 is added first: with the player
			// at z 0, OldAi at 100 and dis 20, the new object lands at 420.
			newAi.transform.position =  new Vector3(Random.Range(-14,14),Player.player_car.transform.position.y,(OldAi.transform.position.z - Player.player_car.transform.position.z<300?OldAi.transform.position.z + 300:OldAi.transform.position.z) + dis);

			newAi.SetActiveRecursively(true);

			OldAi = newAi;
		}
		
		ai = null;
	}

	void addAi_Car()
	{
		GameObject[] ai = GameObject.FindGameObjectsWithTag("AI_Car");
		if(ai.Length < CarAiCounts) 
		{
			int rd = Random.Range(1,AI_Car.Length + 1 - 1);
			newAi =  ObjectPool.self.getObject("AI_1" + rd);
			
			newAi.transform.parent = null;
			
			newAi.transform.position =  new Vector3(Random.Range(-14,14),Player.player_car.transform.position.y,(OldAi.transform.position.z - Player.player_car.transform.position.z<300?OldAi.transform.position.z + 300:OldAi.transform.position.z) + dis);
			
			newAi.SetActiveRecursively(true);
			
			OldAi = newAi;
		}
		
		ai = null;
	}

	void AddPolice()
	{
		GameObject police1 = GameObject.FindGameObjectWithTag("Police");
		if(null == police1 && policceTime >= 10)
		{
			policceTime = 0;
		
			police = ObjectPool.self.getObject("Police");
			
			police.transform.parent = null;
			
			// Police appear 300 ahead of the player; Ai_CarController.cutPolice stops the siren
			// started below.
			police.transform.position =  new Vector3(Random.Range(-14,14),Player.player_car.transform.position.y,Player.player_car.transform.position.z + 300);

			police.SetActiveRecursively(true);

			SoundsManager.self.playPolice();
		}
	}
}
