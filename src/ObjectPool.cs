/*
 * Keeps inactive copies of road pieces and AI cars for reuse, filed by object name. Awake creates
 * six name-to-list maps and then makes four copies of every prefab, filing each one through
 * addObject. A name whose first '_' part is Road goes to the map numbered by its second part; any
 * other name goes to map 0. getObject hands back a pooled copy or a fresh inactive clone, and
 * addObject takes any object back hidden and parented to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour {

	public static ObjectPool self;
	
	public GameObject[] prefabsRoad_1;
	public GameObject[] prefabsRoad_2;
	public GameObject[] prefabsRoad_3;
	public GameObject[] prefabsRoad_4;
	
	public GameObject[] prefabs_AI;
	
	public GameObject prefabsCoin;

	private int[] prefabs_Count = new int[6];
	/// <summary>
	/// Map 0 holds objects whose names do not start with Road; map N holds names of the form
	/// Road_N_....
	/// </summary>
	private Dictionary<string,List<GameObject>>[] dics = new Dictionary<string,List<GameObject>>[6];
	//一个字典: 建： 文件名    值: 文件列表(删除后的重新生成)
	//位置
	private Vector3 initLocation;
	private Vector3 initRotation;
	private List<GameObject> tmpList;
	private Transform trans;
	private GameObject obj;
	private int len;
	
	private void Awake()
	{	
		self = this;
		//实例化对象池
		//初始化数量集合
		for(int i = 0 ; i < 6; i++)
		{
			dics[i] = new Dictionary<string,List<GameObject>>();
			
			if(i==0)	prefabs_Count[i] = prefabsRoad_1.Length;
			if(i==1)	prefabs_Count[i] = prefabsRoad_2.Length;
			if(i==2)	prefabs_Count[i] = prefabsRoad_3.Length;
			if(i==3)	prefabs_Count[i] = prefabsRoad_4.Length;
			if(i==4)	prefabs_Count[i] = prefabs_AI.Length;
		}
		
		
		//初始化变量
		tmpList = new List<GameObject>();
		initLocation = Vector3.one*1000;
		initRotation = Vector3.zero;
		trans = transform;
		
		
		// Four passes, so the pool starts with four copies of each prefab.
		for (int j = 0; j < 4; j++)
		{
				initObjects();		
		}

	}
	
	private void initObjects()
	{
		//初始化生成指定数量 所有物体
		//第一个道路
		len = prefabs_Count[0];
		for(int i = 0; i < len; i++)
		{
			obj = (GameObject)Instantiate(prefabsRoad_1[i],initLocation,Quaternion.identity);
			// Clones are renamed to the prefab's name because filing and lookup both match on the
			// exact name, and Instantiate would otherwise add a suffix.
			obj.name = prefabsRoad_1[i].name;
			addObject(obj);
		}
		
		//第二个道路
		len = prefabs_Count[1];
		for(int i = 0; i < len; i++)
		{
			//获取一个克隆物体
			obj = (GameObject)Instantiate(prefabsRoad_2[i],initLocation,Quaternion.identity);
			//修改克隆物体名称
			obj.name = prefabsRoad_2[i].name;
			//添加到池
			addObject(obj);
		}
		
		//第三个道路
		len = prefabs_Count[2];
		for(int i = 0; i < len; i++)
		{
			//获取一个克隆物体
			obj = (GameObject)Instantiate(prefabsRoad_3[i],initLocation,Quaternion.identity);
			//修改克隆物体名称
			obj.name = prefabsRoad_3[i].name;
			//添加到池
			addObject(obj);
		}
		
		//第四个道路
		len = prefabs_Count[3];
		for(int i = 0; i < len; i++)
		{
			//获取一个克隆物体
			obj = (GameObject)Instantiate(prefabsRoad_4[i],initLocation,Quaternion.identity);
			//修改克隆物体名称
			obj.name = prefabsRoad_4[i].name;
			//添加到池
			addObject(obj);
		}
		//AI车辆
		len = prefabs_Count[4];
		for(int i = 0; i < len; i++)
		{
			obj = (GameObject)Instantiate(prefabs_AI[i],initLocation,Quaternion.identity);
			obj.name = prefabs_AI[i].name;
			addObject(obj);
		}
	}
	
	
	//方法：生产、销毁
	public void addObject(GameObject _obj)
	{
		// The object is hidden, moved to initLocation and unrotated before it is filed, so a
		// returned object leaves the scene at once.
		_obj.SetActiveRecursively(false);
		_obj.transform.position = initLocation;
		_obj.transform.localEulerAngles = initRotation;
		_obj.transform.parent = trans;
		string str = _obj.name;
		
		// A name such as Road_2_A gives index 2 and goes into map 2; int.Parse throws if the
		// second part is not a number.
		if(str.Split('_')[0] == "Road")
		{
			//索引
			int startIndex = int.Parse(str.Split('_')[1]);
			
			// The loop body runs at most once because it returns after filing, so it only acts as
			// a check: the object is stored only when prefabs_Count[N-1] is above zero.
			for(int i = 0; i < prefabs_Count[startIndex-1]; i++)
		 	{
		 		//暂时存储值
				if(dics[startIndex].TryGetValue(str,out tmpList))
				{
					tmpList.Add(_obj);
				}
				else		
				{
					tmpList = new List<GameObject>();
					tmpList.Add(_obj);
					dics[startIndex].Add(str,tmpList);
				}	
				
				return;	
		 	}	
			
		}
		else
		{
			if(!_obj.gameObject)
			{
				return;
			}
			// The same one-pass check uses the AI prefab count.
			for(int i = 0; i < prefabs_Count[4]; i++)
		 	{
		 		//暂时存储值
				if(dics[0].TryGetValue(str,out tmpList))
				{
					tmpList.Add(_obj);
				}
				else		
				{
					tmpList = new List<GameObject>();
					tmpList.Add(_obj);
					dics[0].Add(str,tmpList);
				}	
				
				return;	
		 	}	
		}
			
 	}
 	
 	/// <summary>
 	/// 需求： 1. 如果我的池内存在这个物体，则直接返回物体
 	/// 2. 如果池内不存在这个物体，则新生成、最后返回
 	/// </summary>
 	public GameObject getObject(string _tag)
 	{
 		int startIndex = 0 ;
 		if(_tag.Split('_')[0] == "Road")
		{
			//索引
			startIndex = int.Parse(_tag.Split('_')[1]);
		}
		
		//判断集合中是否有对象 数量大于 1
		if(dics[startIndex].TryGetValue(_tag, out tmpList))
		{		
				Debug.LogError(tmpList.Count);
			// A list is drawn from only while it holds more than one object, so one copy of each
			// name stays in the pool. The first entry is removed and unparented, and it comes back
			// still inactive.
			if(tmpList.Count > 1)
 			{
				obj = tmpList[0];
				tmpList.RemoveAt(0);				
				obj.transform.parent = null;
				
				return obj;
 			}
		}
		
		// Otherwise a new clone is made. Map 0 names are looked up in prefabs_AI. Road names are
		// looked up only when their map already has that key, in the road array whose number
		// matches.
		if(startIndex == 0)
		{
			foreach(GameObject gameObj in prefabs_AI)
	 		{
				 //找到一个和 _tag 同名的 gameObject
				if(_tag == gameObj.name)
				{
					//得到一份新游戏对象（克隆体）
					obj = (GameObject)Instantiate(gameObj,initLocation,Quaternion.identity);
				}			
			}	
		}
		else if(dics[startIndex].TryGetValue(_tag, out tmpList))
		{
			if(startIndex == 1)
			{
				foreach(GameObject gameObj in prefabsRoad_1)
		 		{
					 //找到一个和 _tag 同名的 gameObject
					if(_tag == gameObj.name)
					{
						//得到一份新游戏对象（克隆体）
						obj = (GameObject)Instantiate(gameObj,initLocation,Quaternion.identity);
					}			
				}
			}
			if(startIndex == 2)
			{
				foreach(GameObject gameObj in prefabsRoad_2)
		 		{
					 //找到一个和 _tag 同名的 gameObject
					if(_tag == gameObj.name)
					{
						//得到一份新游戏对象（克隆体）
						obj = (GameObject)Instantiate(gameObj,initLocation,Quaternion.identity);
					}			
				}
			}
			if(startIndex == 3)
			{
				foreach(GameObject gameObj in prefabsRoad_3)
		 		{
					 //找到一个和 _tag 同名的 gameObject
					if(_tag == gameObj.name)
					{
						//得到一份新游戏对象（克隆体）
						obj = (GameObject)Instantiate(gameObj,initLocation,Quaternion.identity);
					}			
				}
			}
			if(startIndex == 4)
			{
				foreach(GameObject gameObj in prefabsRoad_4)
		 		{
					 //找到一个和 _tag 同名的 gameObject
					if(_tag == gameObj.name)
					{
						//得到一份新游戏对象（克隆体）
						obj = (GameObject)Instantiate(gameObj,initLocation,Quaternion.identity);
					}			
				}
			}
		
		}
		
		//修正它的引用名字，使之和 _tag 一致，设置为不激活，返回这个游戏对象
		obj.name = _tag;
		// Either way the caller receives an inactive object and must activate it. A fresh clone is
		// renamed to _tag so addObject can file it later.
		obj.SetActiveRecursively(false);
		return obj;
 		
 	}
}
