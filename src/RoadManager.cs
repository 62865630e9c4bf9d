/*
 * Builds a chain of road segments end to end and keeps extending it. Awake stores each template's
 * offset and name, then Start lays ROAD_SINGLE_NUM segments. Each segment is fetched from
 * ObjectPool by name and placed at the previous segment's End plus that offset. Its SmoothMove is
 * tagged with a category, number and countdown. SmoothMove hands passed segments back to
 * UpdateRoad, which pools them and appends one more, cycling categories 1→2→3→4→1.
 */
using UnityEngine;

public class RoadManager : MonoBehaviour
{
	//sigle road 
	public int RoadCate = 0;
	public int RoadNo = 0;
	public int ROAD_SINGLE_NUM = 0;
	// the num of each type road
	public int[]ROAD_NUM;

     /// <summary>
     /// Offset from each template's Start child to its root, indexed like _Road. Adding it to the
     /// previous End position puts the new Start there. The array has 16 slots, so _Road can hold
     /// at most 16 templates.
     /// </summary>
     public static Vector3[] roadPos = new Vector3[16];
	//all road 
	public GameObject[] _Road;
	
	public static RoadManager instance;
	
	int RoadCount;
	
	GameObject road;
	
	Vector3 _Pos;
	
	Vector3 _RoadPos = new Vector3(0f, 0f, 0f);
     public string[] roadNames;
     string roadName=string.Empty;
	void Awake()
	{
		instance = this;
		
		// This has to run before Start, because initRoad reads roadPos and roadNames.
		getRoadPos();   
	}
	void Start () {
		
        initRoad();
	}
	
	
	
	/*get each road pos*/
	void getRoadPos()
	{
		RoadCount = _Road.Length;
		if(RoadCount!=0)
		{
			for(int i=0;i<RoadCount;i++)
			{
				_RoadPos = _Road[i].transform.position -_Road[i].transform.FindChild("Start").transform.position;
				
				roadPos[i] = _RoadPos;
			
                // roadNames must already have at least _Road.Length entries. The name is the key
                // used to fetch segments from ObjectPool.
                roadNames[i] = _Road[i].name;
          
			}	
			
		}
       GameObject.Find ("Road").SetActiveRecursively(false);

	}
	
	
	
    Vector3 lastRoadP = new Vector3(0f, 0f, 0f);
	 
	/*init Road*/
	 public void initRoad()
	{
		 RoadCate = 1;
	
		
		//init some road
		
		for(int i=ROAD_SINGLE_NUM;i>0;i--)
		{
			// The first segment goes to a fixed position with RoadNo 1 and starts the category 1
			// countdown at ROAD_NUM[0]. Later segments chain from lastRoadP.
			if(i==ROAD_SINGLE_NUM)
			{
				
				RoadNo = 1;
                _Pos = new Vector3(4.87f, 60.3f, 300f);
				 _index = ROAD_NUM[RoadCate-1];
         
			}
			else
			{
               int temp= ObjectPool.self.prefabsRoad_1.Length;
                // Cycles RoadNo through 1..temp. With temp 3 this gives 1→2, then 2→3 (3%3 is 0,
                // so temp), then 3→1. Category 1 always maps to index 0, so this only changes the
                // type stored in SmoothMove.
                RoadNo = (RoadNo + 1) % temp == 0 ? temp : (RoadNo + 1) % temp;
				//road pos
				_Pos = lastRoadP + roadPos[getPosNum(RoadCate,RoadNo)];     
			    _index--;
			}
          
            road =getRoadByID(RoadCate,RoadNo,_Pos);
			
			// RoadCate is 1 here, so these first segments store num 0.
			SetInfo( road, RoadCate-1, RoadNo,_index);
			
	
			road.SetActiveRecursively(true);
			
			// The End child of the segment just placed becomes the anchor for the next one.
			lastRoadP = 	road.transform.FindChild("End").transform.position;
			
		
			
		}
	}
	
	
	
	
	//to be sure road pos
	public int getPosNum(int _cate, int _num )
	{
		// Maps category and number to an index into roadPos and roadNames. Category 1 gives 0, 2
		// gives 1..3, 3 gives 4..6 and 4 gives 7..9; for example, category 3 with number 2 gives
		// 5. Any other category gives 999.
		if (_cate == 1)
        {//101
              return 0;
        }
		if (_cate == 2)
        {//102,103,104
			 return _num ;
        }
        if (_cate == 3)
        {//201,202,203
              return 3+_num;
        }
        if (_cate == 4)
        {//301,302,303
              return 6 + _num;
        }

        return 999;
	}
	
	//temp road pos and _road
    GameObject getRoadByID_road;
	/// <summary>
	/// Fetches a pooled segment by the name of the template that getPosNum picks, then moves it to
	/// pos.
	/// </summary>
	public GameObject getRoadByID(int category , int number, Vector3 pos){
        
        roadName = roadNames[getPosNum(category, number)];
        getRoadByID_road= ObjectPool.self.getObject(roadName);
        getRoadByID_road.transform.position = pos;

        return getRoadByID_road;
	  }
	

    //transmittal road info
	public void SetInfo(GameObject __road, int __num, int __type, int __index)
	{
		// The category goes into num and the number into type. demoController reads num back from
		// the segment its ray hits.
		__road.GetComponent<SmoothMove>().num = __num;
		__road.GetComponent<SmoothMove>().type = __type;
		__road.GetComponent<SmoothMove>().index = __index;
	}


    /*update road cate and number*/
    int _RoadCate;
    int _RoadNo;
    int _index;
    /*update road */
    public void UpdateRoad(GameObject nextObj)
	{
        // Pools the passed segment and then appends exactly one new one. Within a category _index
        // counts down. At 1 the next category starts with RoadNo 1 and a fresh ROAD_NUM count, and
        // at 2 a fixed RoadNo closes the category. For example, ROAD_NUM[1] = 4 gives category 2
        // the numbers 1, 2, 2, 3.
        ObjectPool.self.addObject(nextObj);

            if (RoadCate == 1)
            {
                if (_index == 1)
                {
                    RoadCate = 2;
                    RoadNo = 1;
                    _index = ROAD_NUM[RoadCate - 1];
                    _Pos = lastRoadP + roadPos[getPosNum(RoadCate, RoadNo)];
                    road = getRoadByID(RoadCate, RoadNo, _Pos);
                    road.SetActiveRecursively(true);
                    SetInfo(road, RoadCate, RoadNo, _index);
                }
                else if (_index == 2)
                {
                    RoadNo = 1;
                    _index--;
                    _Pos = lastRoadP + roadPos[getPosNum(RoadCate, RoadNo)];
                    road = getRoadByID(RoadCate, RoadNo, _Pos);
                    road.SetActiveRecursively(true);
                    SetInfo(road, RoadCate, RoadNo, _index);
                }
                else
                {
                    _index--;
                    // Min equals max, so this returns 1.
                    RoadNo = Random.Range(1, 1);
                    _Pos = lastRoadP + roadPos[getPosNum(RoadCate, RoadNo)];
                    road = getRoadByID(RoadCate, RoadNo, _Pos);
                    road.SetActiveRecursively(true);
                    SetInfo(road, RoadCate, RoadNo, _index);
                }

            }

            else if (RoadCate == 2)
            {
                if (_index == 1)
                {
                    RoadCate = 3;
                    RoadNo = 1;
                    _index = ROAD_NUM[RoadCate - 1];
                    _Pos = lastRoadP + roadPos[getPosNum(RoadCate, RoadNo)];
                    road = getRoadByID(RoadCate, RoadNo, _Pos);
                    road.SetActiveRecursively(true);
                    SetInfo(road, RoadCate, RoadNo, _index);
                }
                else if (_index == 2)
                {
                    RoadNo = 3;
                    _index--;
                    _Pos = lastRoadP + roadPos[getPosNum(RoadCate, RoadNo)];
                    road = getRoadByID(RoadCate, RoadNo, _Pos);
                    road.SetActiveRecursively(true);
                    SetInfo(road, RoadCate, RoadNo, _index);
                }
                else
                {
                    _index--;
                    // The int overload excludes max, so this always gives 2.
                    RoadNo = Random.Range(2, 3);
                    _Pos = lastRoadP + roadPos[getPosNum(RoadCate, RoadNo)];
                    road = getRoadByID(RoadCate, RoadNo, _Pos);
                    road.SetActiveRecursively(true);
                    SetInfo(road, RoadCate, RoadNo, _index);
                }
            }

            else if (RoadCate == 3)
            {
                if (_index == 1)
                {
                    RoadCate = 4;
                    RoadNo = 1;
                    _index = ROAD_NUM[RoadCate - 1];
                    _Pos = lastRoadP + roadPos[getPosNum(RoadCate, RoadNo)];
                    road = getRoadByID(RoadCate, RoadNo, _Pos);
                    road.SetActiveRecursively(true);
                    SetInfo(road, RoadCate, RoadNo, _index);
                }
                else if (_index == 2)
                {
                    RoadNo =3;
                    _index--;
                    _Pos = lastRoadP + roadPos[getPosNum(RoadCate, RoadNo)];
                    road = getRoadByID(RoadCate, RoadNo, _Pos);
                    road.SetActiveRecursively(true);
                    SetInfo(road, RoadCate, RoadNo, _index);
                }
                else
                {
                    _index--;
                    RoadNo = Random.Range(2, 3);
                    _Pos = lastRoadP + roadPos[getPosNum(RoadCate, RoadNo)];
                    road = getRoadByID(RoadCate, RoadNo, _Pos);
                    road.SetActiveRecursively(true);
                    SetInfo(road, RoadCate, RoadNo, _index);
                }

            }

            else if (RoadCate == 4)
            {
                if (_index == 1)
                {
                    RoadCate = 1;
                    RoadNo = 1;
                    _index = ROAD_NUM[RoadCate - 1];
                    _Pos = lastRoadP + roadPos[getPosNum(RoadCate, RoadNo)];
                    road= getRoadByID(RoadCate, RoadNo, _Pos);
                    road.SetActiveRecursively(true);
                    SetInfo(road, RoadCate, RoadNo, _index);
                }
                else if (_index == 2)
                {
                    RoadNo = 2;
                    _index--;
                    _Pos = lastRoadP + roadPos[getPosNum(RoadCate, RoadNo)];
                    road = getRoadByID(RoadCate, RoadNo, _Pos);
                    road.SetActiveRecursively(true);
                    SetInfo(road, RoadCate, RoadNo, _index);
                }
                else
                {
                    _index--;
                    RoadNo =1;
                    _Pos = lastRoadP + roadPos[getPosNum(RoadCate, RoadNo)];
                    road = getRoadByID(RoadCate, RoadNo, _Pos);
                    road.SetActiveRecursively(true);
                    SetInfo(road, RoadCate, RoadNo, _index);
                }

            }


            // Every branch assigned road, so the anchor moves to the new segment's End.
            lastRoadP = road.transform.FindChild("End").transform.position;
	}
}
