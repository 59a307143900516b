/*
 * Builds and recycles the track pieces of the current map model under this object. addMapBox takes
 * a packed argument array, creates pieces through createObj, sets their position and turn by
 * direction, and hands the new end point back to MapPrefabsData. Every live piece is filed in
 * ShowObjList under a double key. HideMapObj hides pieces whose key is below a given distance, and
 * Clear and Setup wipe the level. Prefabs come from the ObstacleData cache, so init must run
 * first, which Awake does.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MapViewScript : MonoBehaviour {

	private MapPrefabsData MapController;
	private ObstacleData MapData;

	/// <summary>
	/// Live pieces keyed by a double that HideMapObj compares with the role distance; createObj
	/// nudges a taken key upward so keys stay unique.
	/// </summary>
	private Dictionary<double, Transform> ShowObjList = new Dictionary<double, Transform>();
	private  List<Transform> HideGoldList = new  List<Transform>();
	private  List<Transform> HideMapList = new  List<Transform>();
	private  List<Transform> HideObstacleList = new  List<Transform>();
	
	/// <summary>
	/// Shared scratch reference used by Clear, HideMapObj, addMapBox and createObj, so after any
	/// call it just holds the last piece touched.
	/// </summary>
	private Transform tf;
	private GameObject go;
	private Transform men_1;
	private Transform men_2;
	private Transform tempTf;
	private string url;
	private Transform gateTf;
	/// <summary>
	/// Set when something was destroyed, so a method ends with one GC.Collect rather than one per
	/// object.
	/// </summary>
	private bool isDestroy;


	/// <summary>
	/// Map model number; it is written into piece names and selects the placement rules in
	/// addMapBox.
	/// </summary>
	private int CurMapModelID=1;
	private double HideMapObjDis;

	
	void Awake()
	{
		init ();
	}
	
	
	// Use this for initialization
	void Start () {
	}
	

	
	// Update is called once per frame
	void Update () {
	
	}

	void onDestroy()
	{
		go = null;
		tf = null;
	}

	
	
	/// <summary>
	/// Hides every keyed piece below 9999999 first, then destroys the remaining pieces in
	/// ShowObjList whose name holds _&lt;CurMapModelID&gt;_, then destroys everything in
	/// HideMapList.
	/// </summary>
	public void Clear(){
		HideMapObj(9999999);
	
		foreach(KeyValuePair<double, Transform> kvp in ShowObjList)
		{
			Debug.Log(kvp.Value.name);
			if(kvp.Value.name.IndexOf("_"+CurMapModelID+"_")>-1)
			{
				tf = kvp.Value;
				UnityEngine.GameObject.Destroy(tf.gameObject);
				isDestroy=true;
			}
		}


		int i=0;

		// The count is read once and index 0 is removed on each pass, so the list is emptied front
		// to back; with 3 entries the loop runs 3 times.
		for (int j = HideMapList.Count; i < j; i++)
        {
            tf = HideMapList[0];
            Debug.Log(tf.name);
            UnityEngine.GameObject.Destroy(tf.gameObject);
            isDestroy = true;
            HideMapList.RemoveAt(0);
        }

		HideMapList.Clear();
		if(isDestroy)
		{
			GC.Collect();
			isDestroy=false;
		}
	}

	
	/// <summary>
	/// Both components are looked up on this same GameObject.
	/// </summary>
	public void init(){
		MapController = GetComponent<MapPrefabsData>();
		MapData = GetComponent<ObstacleData>();
	}
	
	public void Setup()
	{
		Setup(CurMapModelID);//current
	}
	
	public void Setup(int mapID)
	{

		// Values outside 1..4 are only logged; Clear still runs before the new id is stored, so it
		// removes pieces named for the old model.
		if(mapID<1 | mapID>4)
		{
			Debug.LogError("MapPrefabs.setup("+mapID+")超出选项");
		}
		
		Clear ();
		
		
		CurMapModelID = mapID;
	}
	
	
	
	/// <summary>
	/// Keys are gathered first because removing from a Dictionary while enumerating it throws. With
	/// keys 100, 200 and 300 and roleDis 250, the pieces at 100 and 200 are deactivated and dropped
	/// from ShowObjList.
	/// </summary>
	public void HideMapObj(double roleDis){
		HideMapObjDis = roleDis;

		int i=0,l = ShowObjList.Count;
		double key;
		
		ArrayList delkeyAy = new ArrayList();
		foreach(KeyValuePair<double, Transform> kvp in ShowObjList)
		{
			if(HideMapObjDis > kvp.Key ){
				delkeyAy.Add(kvp.Key);
   		    }
		
		}
		
		l=delkeyAy.Count;
		for(i=0;i<l;i++)
		{
			key = (double)delkeyAy[i];
			tf = ShowObjList[key];

			tf.gameObject.SetActive(false);
			// createObj names boxes mapBox_<model>_<index>, so boxes are destroyed as well as
			// deactivated.
			if(tf.name.IndexOf("mapBox_")>-1)
			{
                UnityEngine.GameObject.Destroy(tf.gameObject);
				
				isDestroy=true;
			}
 			ShowObjList.Remove(key);
		}
		
		delkeyAy.Clear();
		
		if(isDestroy)
		{
			GC.Collect();
			isDestroy=false;
		}
	}
	
	public void addMapBox(object[] arr)
	{

		// arr holds modelId, type (a mapUrl id), position, direction and key; each entry is
		// unboxed with an exact cast, so key must be a boxed float and the others a boxed int or
		// Vector3, or an InvalidCastException is thrown.
		int modelId=(int)arr[0];
		int type=(int)arr[1];
		Vector3 pos= (Vector3)arr[2];
		int mapdir = (int)arr[3];
		double key =(float)arr[4];

		// angleX ends as 0 on every branch.
		float angleX=0f;
		if(CurMapModelID == 3)
		{
			angleX = 0;
		}
		else if(CurMapModelID == 2 && modelId != 0)
		{				
			angleX=0;
		}

		if(modelId==0)
		{

			// For model 5 the gap from the current map end is filled with whole blocks. For
			// example, 390 units / 130 gives 3 blocks at 130, 260 and 390, with keys key-260,
			// key-130 and key.
			float m_Dis = Vector3.Distance(MapController.CurMapEndV3,pos);
		    int newBlockDis=100;

			if(CurMapModelID == 5 )
			{
				newBlockDis = 130;
				
			}
			else
			{
				newBlockDis = 100;
			}

			

			if (CurMapModelID != 5) {
				tf = createObj ("mapBox", type, key);
				tf.position = pos;
				tf.rotation = Quaternion.Euler (angleX, getAngle(mapdir), 0);
				// For these mapNum values an extra caod_jief piece is attached to the box, 1000
				// units further along world x.
				if (MapController.mapNum == 5 || MapController.mapNum == 16 || MapController.mapNum == 10)
				{
				GameObject extraPiece=null;
				UnityEngine.Object prefab = Resources.Load ("MapRes/caod_jief") as GameObject;
				extraPiece = Instantiate (prefab) as GameObject;
				extraPiece.transform.parent=tf.transform;
				extraPiece.transform.position = new Vector3(pos.x+1000,pos.y,pos.z);
				}
			
			}
		else
			{
				for(int i=0;i<Mathf.FloorToInt(m_Dis/newBlockDis);i++)
				{
					
					tf = createObj ("mapBox", 0, key-(Mathf.FloorToInt(m_Dis/newBlockDis)-1-i)*newBlockDis);
					tf.position = MapController.getDirectionV3 (mapdir) * ((i + 1) * newBlockDis) + MapController.CurMapEndV3;
					// These filler blocks face the opposite way, with 180 degrees added to the
					// direction angle.
					tf.rotation = Quaternion.Euler (angleX, getAngle(mapdir) + 180, 0);
				}
			}
		} else if(modelId==1){
			tf = createObj ("mapBox", type, key);
			// Model 1 shifts the position before placing, by (800,0,800) turned to the direction,
			// and turns the box a further 90 degrees.
			pos += MapController.getRotation (new Vector3(800,0,800), 0, mapdir);
			tf.position = pos;
			tf.rotation = Quaternion.Euler (angleX, getAngle(mapdir)+90, 0f);
		}else if(modelId==5){
			tf = createObj ("mapBox", type, key);

			tf.position = pos;
			tf.rotation = Quaternion.AngleAxis(getAngle(mapdir), Vector3.up);
			// This Euler rotation replaces the AngleAxis one set just before.
			tf.rotation = Quaternion.Euler (angleX, getAngle(mapdir), 0);
			// The box stays at pos; only the end point moves on by (800,0,-800) turned to the
			// direction.
			pos += MapController.getRotation (new Vector3(800,0,-800), 0, mapdir);

		}else if(modelId==9){
			tf = createObj ("mapBox", type, key);

			tf.position = pos;
			tf.rotation = Quaternion.AngleAxis(getAngle(mapdir), Vector3.up);
			tf.rotation = Quaternion.Euler (angleX, getAngle(mapdir), 0f);
			// The end point moves 1200 along the direction from the box position.
			pos = MapController.getDirectionPos(mapdir,1200,0)+pos ;
		
		}
		// Runs for every modelId, including ones with no branch, where the unchanged pos becomes
		// the new end.
		MapController.setAddMapEnd(pos);
	}

	/// <summary>
	/// For mapNum 5, 15 or 10, places a caod_jief piece under the MapCollider object at x =
	/// CurbossNum*1000+1000, so CurbossNum 2 gives x 3000.
	/// </summary>
	public void Creat()
	{
		Debug.LogError ("creat");
		if (MapController.mapNum == 5 || MapController.mapNum == 15 || MapController.mapNum == 10)
		{
		GameObject extraPiece=null;
		UnityEngine.Object prefab = Resources.Load ("MapRes/caod_jief") as GameObject;
		extraPiece = Instantiate (prefab) as GameObject;
		extraPiece.transform.parent=GameObject.Find("MapCollider").transform;
		extraPiece.transform.position = new Vector3(MapController.CurbossNum*1000+1000,0,0);
		}
	}


	/// <summary>
	/// Direction 1, 2, 3 or 4 gives 0, 90, 180 or 270 degrees; any other value gives 0.
	/// </summary>
	private float getAngle(int dir){
		if (dir == 1)
						return 0;
		else if (dir == 2)
						return 90;
		else if (dir == 3)
						return 180;
		else if (dir == 4)
						return 270;
		return 0;
	}

	//选取:type,index
	private GameObject getCurModelPrefabs(string type,int index){//type="mapBox"
		// index must be a mapUrl key. A cached prefab is returned if present; otherwise the miss
		// is logged and the prefab is loaded from Resources/MapRes. Any other type gets a new
		// empty GameObject.
		if(type=="mapBox"){
			url = MapData.mapUrl [index];
			if (MapData.MapCache.ContainsKey (url)) {
				return MapData.MapCache[url];
			}
			Debug.LogError ("not  MapRes/" + url);
			return Resources.Load("MapRes/" + url) as GameObject;
		}
		return new GameObject();
	}

	public void ClearMen()
	{

		if(men_1){
			Destroy (men_1.gameObject);
			men_1 = null;
		}	
	}

	/// <summary>
	/// Creates the Men instance only when none exists; call ClearMen first to place a new one.
	/// </summary>
	public void setMen(Vector3 pos,float angle)
	{
		if(!men_1){
			men_1 = (Instantiate(MapData.Men,pos,Quaternion.Euler(new Vector3(0,angle,0))) as GameObject).transform;
		}
	}
	

	
	//新建:type,index,key
	private Transform createObj(string type,int index,double key){
		// Builds a name from type, model and index, instantiates the prefab under this transform
		// and files it in ShowObjList under a free key. l is 0 for every type, so the search of
		// the hidden lists is skipped and a new instance is made each time.
		int i;
		int l=0;
		
		if(type=="mapBox")
		{
			l=0;
		}else if(type=="Obstacle"){
			l=0;
		}else if(type=="Gold"){
			 l=0;
		}
		
		string key_obj;
		// Gold names leave out the model id, so a gold name is the same under every model.
		if(type=="Gold"){
			key_obj = type + "_" + index;
		}else{
			key_obj = type + "_" + CurMapModelID + "_" + index;
		}
		for(i=0;i<l;i++)
		{
			if(type=="mapBox")
			{
				tf = HideMapList[i];
			}else if(type=="Obstacle")
			{
				tf = HideObstacleList[i];
			}else if(type=="Gold")
			{
				tf = HideGoldList[i];
			}
			if(!tf){
				Debug.LogError(key_obj);
			}
			if(tf.name.Equals(key_obj))
			{
				tf.gameObject.SetActive(true);
				if(type == "mapBox"){
					HideMapList.RemoveAt(i);
				}

				while(ShowObjList.ContainsKey(key)){
						key += 0.001f+UnityEngine.Random.Range(0.0001f,0.0009f);
				}
				ShowObjList.Add(key, tf);
				return tf;
			}
		}
		
			  tf = (Instantiate (getCurModelPrefabs(type,index)) as GameObject).transform;
			
			tf.parent = transform ;

			tf.name = key_obj;

		// When MapPrefabsData reports 36 new boxes, a Gate is made at world (0,-10,0) and parented
		// to this box.
		if(MapController.CurNewMapBoxNum == 36 )
		{	
			gateTf = (Instantiate(MapData.Gate,new Vector3(0,-10,0),Quaternion.Euler(new Vector3(-90,0,0))) as GameObject).transform;
			gateTf.parent = tf ;
			gateTf = null;
		}	

		// A taken key is raised by 0.00001 plus a random 0.001..0.009 until it is free, so 260 may
		// become about 260.005.
		while(ShowObjList.ContainsKey(key)){
			key+=0.00001f+UnityEngine.Random.Range(0.001f,0.009f);
		}
		ShowObjList.Add(key, tf);

			return tf;
	}
	
}
