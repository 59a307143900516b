/*
 * Start builds a table from integer piece ids to prefab names under Resources/MapRes, plus a list
 * of those ids for each map. Maps 1 to 3 get a fixed first piece followed by pieces drawn without
 * repeat from three numbered pools; map 4 and the shared extra ground are fixed. addMapCache must
 * follow Start. It loads three pieces at once and the rest in a coroutine, and MapViewScript reads
 * MapCache and mapUrl when it creates pieces.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
    
public class ObstacleData : MonoBehaviour {

	public GameObject Men;
	public GameObject Gate;

	/// <summary>
	/// The row is the map id 1..4; column 0 holds the comma-separated main ids and column 1 the
	/// extra ground ids. Row 0 and columns 2..4 stay null.
	/// </summary>
	public string[,] mapIndex = new string[5,5];
	/// <summary>
	/// Piece id to resource name, for example 100 maps to caodi_0 and 1003 to guandao_3.
	/// </summary>
	public Dictionary<int,string> mapUrl = new Dictionary<int, string>();
	public Dictionary<string, GameObject> MapCache = new Dictionary<string, GameObject>();

	public void Start(){
		string key_list = string.Empty;
		
		int i = 0;
		int num = 0;
		// The shantan and caodi pools hold numbers 2..33 (32 values) and the xuedi pool 2..32
		// (31); each map refills them, and every drawn number is removed, so one map does not
		// repeat a number within a pool.
		List<int> shanNum = new  List<int >();
		List<int> caoNum = new  List<int >();
		List<int> xueNum = new  List<int >();
		shanNum.Clear ();
		caoNum.Clear ();
		xueNum.Clear ();
		for(int j=2;j<34;j++)
		{
			shanNum.Add(j);
		}
		for(int j=2;j<34;j++)
		{
			caoNum.Add(j);
		}
		for(int j=2;j<33;j++)
		{
			xueNum.Add(j);
		}
#region Create_base_map_1
		mapUrl [100] = "caodi_0";
		key_list = "100,";
		// i runs 1..30, giving ids 101..130: 1..10 caodi, 11..20 shantan, 21..30 xuedi. key_list
		// ends as 100,101,...,130 with no trailing comma.
		for (i = 1; i < 31; i++) {
			num=100+i;
			key_list+=num.ToString();
			key_list += (i+1<31)?",":string.Empty;
			
			if(i<=10)
			{
				// The int Random.Range excludes its max, so with 32 entries rd falls in 0..30. The
				// piece is the pool value at rd, removed so it is not drawn again; piece 22 is
				// passed over for the next one in the pool.
				int rd = UnityEngine.Random.Range(0, caoNum.Count-1);
				if(caoNum[rd]==22)rd++;
				mapUrl[num]="caodi_"+caoNum[rd];
				caoNum.RemoveAt(rd);
			}
			else if(i>10&&i<=20)
			{
				int rd = UnityEngine.Random.Range(0, shanNum.Count-1);
				// Here piece 22 is passed over only in challenge mode.
				if(MapPrefabsData.isChallengeModle&&shanNum[rd]==22)rd++;
				mapUrl[num]="shantan_"+shanNum[rd];
				shanNum.RemoveAt(rd);
			}
			else
			{
				int rd = UnityEngine.Random.Range(0, xueNum.Count-1);
				if(xueNum[rd]==22)rd++;
				mapUrl[num]="xuedi_"+xueNum[rd];
				xueNum.RemoveAt(rd);
			}
		}
		mapIndex[1,0] = key_list;
#endregion

		shanNum.Clear ();
		caoNum.Clear ();
		xueNum.Clear ();
		for(int j=2;j<34;j++)
		{
			shanNum.Add(j);
		}
		for(int j=2;j<34;j++)
		{
			caoNum.Add(j);
		}
		for(int j=2;j<33;j++)
		{
			xueNum.Add(j);
		}

#region Create_base_map_2
		mapUrl [200] = "shantan_0";
		key_list = "200,";
		// Same layout as map 1, but with shantan first and caodi in the middle band.
		for (i = 1; i < 31; i++) {
			num = 200+ i;
			key_list+=num.ToString();
			key_list += (i+1<31)?",":string.Empty;

			if(i<=10)
			{
				int rd = UnityEngine.Random.Range(0, shanNum.Count-1);
				if(shanNum[rd]==22)rd++;
				mapUrl[num]="shantan_"+shanNum[rd];
				shanNum.RemoveAt(rd);
			}
			else if(i>10&&i<=20)
			{
				int rd = UnityEngine.Random.Range(0, caoNum.Count-1);
				if(MapPrefabsData.isChallengeModle&&caoNum[rd]==22)rd++;
				mapUrl[num]="caodi_"+caoNum[rd];
				caoNum.RemoveAt(rd);
			}
			else
			{
				int rd = UnityEngine.Random.Range(0, xueNum.Count-1);
				if(xueNum[rd]==22)rd++;
				mapUrl[num]="xuedi_"+xueNum[rd];
				xueNum.RemoveAt(rd);
			}
		}
		mapIndex[2,0] = key_list;
#endregion
		
		shanNum.Clear ();
		caoNum.Clear ();
		xueNum.Clear ();
		for(int j=2;j<34;j++)
		{
			shanNum.Add(j);
		}
		for(int j=2;j<34;j++)
		{
			caoNum.Add(j);
		}
		for(int j=2;j<33;j++)
		{
			xueNum.Add(j);
		}
#region Create_base_map_3
		mapUrl [300] = "xuedi_0";
		key_list = "300,";
		// Map 3 runs i 1..29, so its ids are 301..329 and the last band has 9 caodi pieces.
		for (i = 1; i < 30; i++) {
			num = 300 + i;
			key_list+=num.ToString();
			key_list += (i+1<30)?",":string.Empty;
			
			if(i<=10)
			{
				int rd = UnityEngine.Random.Range(0, xueNum.Count-1);
				if(xueNum[rd]==22)rd++;
				mapUrl[num]="xuedi_"+xueNum[rd];
				xueNum.RemoveAt(rd);
			}
			else if(i>10&&i<=20)
			{
				int rd = UnityEngine.Random.Range(0, shanNum.Count-1);
				if(MapPrefabsData.isChallengeModle&&shanNum[rd]==22)rd++;
				mapUrl[num]="shantan_"+shanNum[rd];
				shanNum.RemoveAt(rd);
			}
			else
			{
				int rd = UnityEngine.Random.Range(0, caoNum.Count-1);
				if(caoNum[rd]==22)rd++;
				mapUrl[num]="caodi_"+caoNum[rd];
				caoNum.RemoveAt(rd);
			}
		}
		mapIndex[3,0] = key_list;
#endregion
		
		mapUrl [400] = "xuedi_0";
		key_list = string.Empty;
		// Map 4 lists only 401..403, each a fixed XiaShuiDao piece; id 400 is in mapUrl but not in
		// the list.
		for (i = 1; i < 4; i++) {
			num = 400+ i;
			key_list+=num.ToString();
			key_list += (i+1<4)?",":string.Empty;
			mapUrl[num] = "XiaShuiDao_0"+i;
		}
		mapIndex[4,0] = key_list;
		
		//额外的地面
		mapIndex [1, 1] = "1000,1001,1002,1003,1004";
		mapIndex [2, 1] = "1000,1001,1002,1003,1004";
		mapIndex [3, 1] = "1000,1001,1002,1003,1004";
		mapIndex [4, 1] = "1000,1001,1002,1003,1004";
		// Ids 1000..1004 map to guandao_0..guandao_4.
		for(i=1000;i<1005;i++){
			mapUrl[i] = "guandao_"+ (i - 1000);
		}
		
	}

	public void addMapCache(int mapId)
	{
		// mapId must be 1..4 and Start must have run, or mapIndex gives null or an out-of-range
		// index. A previous cache is emptied and its assets unloaded before refilling.
		if (MapCache.Count > 0)
		{
			MapCache.Clear();
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
		string key_list = mapIndex[mapId, 0];

		List<string> keyList = new List<string>(key_list.Split(','));
		List<string> list = new List<string>();

		// s_RandomVec holds positions in the main list, so it picks and orders which main pieces
		// load; the extra ground ids follow them.
		for (int i = 0; i < MapPrefabsData.s_RandomVec.Length; i++){
			list.Add(keyList[MapPrefabsData.s_RandomVec[i]]);
		}

		key_list = mapIndex[mapId, 1];
		keyList = new List<string>(key_list.Split(','));
		for (int i = 0; i < keyList.Count; i++){
			list.Add(keyList[i]);
		}


		// Stops any earlier DelayLoad so it cannot keep adding the previous map's pieces to the
		// new cache.
		StopAllCoroutines();

		//第一批加载地图
		int num = int.Parse (list[0]);
		string url = mapUrl[num];
		if(!MapCache.ContainsKey(url)){
			MapCache.Add(url, Resources.Load("MapRes/" + url) as GameObject);
		}
		num = int.Parse(list[1]);
		url = mapUrl[num];
		if (!MapCache.ContainsKey(url))
		{
			MapCache.Add(url, Resources.Load("MapRes/" + url) as GameObject);
		}

		num = int.Parse(list[2]);
		url = mapUrl[num];
		if (!MapCache.ContainsKey(url))
		{
			MapCache.Add(url, Resources.Load("MapRes/" + url) as GameObject);
		}

		//延迟加载地图
		StartCoroutine(DelayLoad(2, list.Count, list));

		// curKeyList receives the extra ground list, because key_list was reassigned to column 1.
		curKeyList = key_list;
	}

	string curKeyList = string.Empty;

	/// <summary>
	/// Waits waitTime, then 2 more seconds before each load from index 3 onward. With waitTime 2
	/// and 10 entries, entries 3..9 load at about 4, 6, ... 16 seconds.
	/// </summary>
	IEnumerator DelayLoad(float waitTime,int l,List<string> list)
	{
		yield return new WaitForSeconds(waitTime);
		
		int i = 3;
		while (i < l) {
			yield return new WaitForSeconds (2 );
			int num = int.Parse (list [i]);
			string url = mapUrl [num];
			if (!MapCache.ContainsKey (url)) {
				MapCache.Add (url, Resources.Load ("MapRes/" + url) as GameObject);
			}
			i++;
		}
	}

}
