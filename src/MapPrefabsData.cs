/*
 * Builds the run's path as a chain of pieces, picks the prefab for each new piece, passes it to
 * MapViewScript, and turns the role's travelled distance into a world position. setMapMove is the
 * entry point. On each call it moves from the current piece to the next once the role's fraction
 * along the current piece reaches 1. It asks getNewRoute for another piece while less than 800
 * units of laid path remain ahead, and it starts a new theme through initMapModel once the theme's
 * piece budget is spent. Curve geometry lives in MapBoxPathList, filled once by initPathData, and
 * piece choices come from comma-separated lists in ObstacleData.mapIndex, read by theme and
 * column. setAddMapEnd stores the end position that getNewRoute builds the next piece from, and
 * updateVS drifts the curved-world bend between random targets.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Needs MapViewScript, ObstacleData and the curved-world controller on the same GameObject,
/// because Start and init fetch them with GetComponent, and a GameObject named Player in the scene.
/// </summary>
public class MapPrefabsData : MonoBehaviour {
    public Material material;


    /// <summary>
    /// init replaces this and MapData with the components on this GameObject, so values assigned in
    /// the Inspector are overwritten.
    /// </summary>
    public MapViewScript MapView;
    public ObstacleData MapData;

    public Transform Box;

    /// <summary>
    /// the path way length after one 90 angle curved corner. 
    /// </summary>
    public float BentPathLength;
    /// <summary>
    /// the path way length in a slope.
    /// </summary>
    public float SlopePathLength;
    /// <summary>
    /// count the num of path pieces it has passed through.
    /// </summary>
    private int CurThroughRouteNum = 0;

    /// <summary>
    /// While set, added pieces do not count toward the theme budget or CurbossNum, so the theme
    /// cannot end until endBossModel clears it.
    /// </summary>
    private bool isBossModel = false;

    /// <summary>
    /// When set, the next setMapMove call switches to theme 4 at once and then clears it.
    /// </summary>
    public bool IsSwar;
    private bool isSkyBox;


    private float RecordSkyBoxStartDis;
    private float SkyBoxStartDis;
    private float SkyBoxEndDis;

    private float BanObstacleDis;

    /// <summary>
    /// Total laid length at the moment the budget ran out; setMapMove starts the next theme as the
    /// role nears it.
    /// </summary>
    public float CurMapModelEndDistance = 0;
    /// <summary>
    /// Set once the theme's piece budget is spent. While set, setMapMove adds no pieces and
    /// getNewRoute builds the next theme's first piece at the origin.
    /// </summary>
    public bool isCurMapModelEnd = false;

    private bool isNewPlayer = false;

    /// <summary>
    /// record the current 90 angle curved corner's angle
    /// </summary>
    public int CurBentAddAngle;
    /// <summary>
    /// record the next 90 angle curved corner's angle
    /// </summary>
    public int NextBentAddAngle;
    /// <summary>
    /// record the end point of the whole maze path line
    /// </summary>
    public Vector3 CurMapEndV3 = Vector3.zero;

    /// <summary>
    /// Fraction of the current piece the role has reached, one frame ahead; 1 or more means the
    /// piece has been passed.
    /// </summary>
    public float CurRolePathDistance;
    public float CurRoleDistance;
    public float CurRoleSpeed;
    /// <summary>
    /// Summed length of the pieces already passed; subtracting it from the role distance gives the
    /// distance into the current piece.
    /// </summary>
    public float CurThroughDistance;

    /// <summary>
    /// MapBoxPathList key of the current and next piece: 0 straight, 1 to 8 corners, 9 to 12
    /// slopes.
    /// </summary>
    public int CurMapBoxPathIndex = 0;
    public int NextMapBoxPathIndex = 0;

    /// <summary>
    /// Start positions of the current and next piece.
    /// </summary>
    public Vector3 CurPathPos = Vector3.zero;
    public Vector3 NextPathPos = Vector3.zero;

    public float CurPathLength = 0f;
    public float NextPathLength = 0f;
    /// <summary>
    /// Summed length of every piece laid in this theme, compared with the role distance to decide
    /// when to add more.
    /// </summary>
    public float CurAllPathLength = 0f;

    private int CurMapNum = 1;
    /// <summary>
    /// Starts at 1 and grows by 2 for each piece added outside boss mode, so it stays odd; 20
    /// pieces take it from 1 to 41.
    /// </summary>
    public int CurNewMapBoxNum = 1;
    /// <summary>
    /// True while theme 4 runs. It stops SwarModelID from advancing, so leaving theme 4 returns to
    /// the theme that was active when it began.
    /// </summary>
    private bool Swarbol=false;

    private int GoldPos;


    /// <summary>
    /// Cache for getMapPos keyed by exact float distance. Each entry has six slots: piece type,
    /// three geometry values that differ for corners and other pieces, fraction along the piece and
    /// heading angle.
    /// </summary>
    private Dictionary<float, object[]> DisPosList = new Dictionary<float, object[]>();


    private int[,] posList = { { -1, 0, 1 }, { 0, -1, 1 }, { 1, -1, 0 } };

    /// <summary>
    /// Set to 3500.01 for new players, 300 on a theme change and the role distance plus 700 when
    /// boss mode ends.
    /// </summary>
    private float CurObstacleEndDis = 500.001f;
    private float CurAdornEndDis=99.901f;

    /// <summary>
    /// Once CurNewMapBoxNum reaches this, straight pieces come from column 1 of the theme's index
    /// table instead of column 0.
    /// </summary>
    public int MapEndLength = 30;
    /// <summary>
    /// Piece budget of a theme: 40 for themes 1 to 3 and 6 for theme 4, set in initMapModel;
    /// InitRandom also sizes s_RandomVec from it.
    /// </summary>
    public int MapModelEndNum = 40;


    private int RecordObstacle01 = 0;
    private int RecordObstacle12 = 0;

    /// <summary>
    /// Theme id. 1, 2 and 3 rotate in that order, and 4 is the theme entered through IsSwar.
    /// </summary>
    public int CurMapModelID = 1;

    public int RecordMapModel = 1;

    /// <summary>
    /// Heading code 1 to 4, as in getDirectionV3: 1 is +x, 2 is -z, 3 is -x, 4 is +z. NextDistance
    /// is the heading after the next piece, and setAddMapEnd copies it here.
    /// </summary>
    public int CurDirection = 1;
    public int NextDistance = 1;

    public Vector3 CurDirectionV3 = new Vector3(1, 0, 0);

    /// <summary>
    /// Counts pieces added outside boss mode. If it has reached 40 when a theme changes, boss mode
    /// starts and the count goes back to 0.
    /// </summary>
    public int CurbossNum=1;

    /// <summary>
    /// Outside theme 4 it advances 1, 2, 3, 1 in step with CurMapModelID, so it holds the id that
    /// theme 4 returns to.
    /// </summary>
    private int SwarModelID=1;

    /// <summary>
    /// Static, so the value outlives this instance; Awake clears it and InitChallengeTag sets it.
    /// </summary>
    public static bool isChallengeModle=false;

    //////////////////////////parame//////////////////////////////////////////
    private Vector3 tempv;

    /// <summary>
    /// Key 0 is the straight record: slots 0 and 1 hold the current straight's start and end, slots
    /// 2 and 3 the next straight's. Keys 1 to 12 hold 53-point curve tables from initPathData.
    /// </summary>
    private Dictionary<int, Vector3[]> MapBoxPathList = new Dictionary<int, Vector3[]>();
    private GameObject playerObj;

    void Awake()
    {
        // A static field keeps its value across scene loads, so the flag is cleared before this
        // run can set it again.
        isChallengeModle = false;
    }

    // Use this for initialization
	void Start () {
        // updateVS writes this controller's bend sizes on every setMapMove call, so it must be
        // found here before the first call.
        cg = gameObject.GetComponent<VacuumShaders.CurvedWorld.CurvedWorld_GlobalController>();

        init();

    }

    private VacuumShaders.CurvedWorld.CurvedWorld_GlobalController cg;
    private Vector2 newv2=Vector2.zero;
    private Vector2 curv2=Vector2.zero;

    private bool isStop=false;
    private float vsSpeed=0;
    public void setSpeed(float v)
    {
        CurRoleSpeed = v;
    }
    public void setStop(bool v)
    {
        isStop = v;
    }
    /// <summary>
    /// Moves the bend (curv2) toward a target by vsSpeed per call and writes it to the controller.
    /// While isStop is set nothing changes.
    /// </summary>
    private void updateVS()
    {
        if (isStop)
        { 
        
        }
        else if (curv2 == newv2)
        {
         
            // A new target is chosen when the last one is reached, and the step is fixed from the
            // speed at that moment. Example: speed 100 gives 0.02 per call, so moving from (0, 0)
            // to (-0.2, 0.5), about 0.539 away, takes 27 calls.
            vsSpeed = CurRoleSpeed*0.0002f;
            newv2 = new Vector2(-0.2f, Random.Range(-0.5f,0.5f));
          
        }
        else
        {
         
            curv2 = Vector2.MoveTowards(curv2, newv2, vsSpeed);

            cg._V_CW_X_Bend_Size_GLOBAL = curv2.x;
            cg._V_CW_Y_Bend_Size_GLOBAL = curv2.y;
        
        }
    }
	
	// Update is called once per frame
	void Update () {


        
	}

    public void setGainGiftBox(int n)
    {
        RecordObstacle12 = n;
    }
    /// <summary>
    /// Counts straight pieces chosen outside boss and new-player mode, starting at 1, and indexes
    /// s_RandomVec.
    /// </summary>
    public int mapNum = 1;
    /// <summary>
    /// Pools parsed from the theme's mapIndex columns 0 to 3. Corner and slope pools are drawn
    /// without repeats and reloaded when empty, and initMapModel empties all four.
    /// </summary>
    private List<string> mapIndex0 = new List<string>();
    private List<string> mapIndex1 = new List<string>();
    private List<string> mapIndex5 = new List<string>();
    private List<string> mapIndex9 = new List<string>();
    public void InitChallengeTag()
    {
        isChallengeModle = true;
    }
    /// <summary>
    /// New-player mode makes getNewRoute use the first entry of column 0 for straights and stops
    /// mapNum from advancing; turning it on also pushes CurObstacleEndDis to 3500.01.
    /// </summary>
    public void InitNewPlayer(bool isNew)
    {
        if (isNewPlayer&&!isNew)
        { 
        
        }

        isNewPlayer = isNew;
        if (isNewPlayer)
        {
            CurObstacleEndDis = 3500.01f;
        }
    }
    /// <summary>
    /// Builds s_RandomVec, the shuffled order of column-0 positions that getNewRoute reads as
    /// s_RandomVec[mapNum]. With MapModelEndNum 40 the array has 22 slots. Slots 1 to 5 get
    /// distinct positions from 1 to 10, slots 6 to 10 from 11 to 20, and slots 11 to 16 from 21 up
    /// to the list's last position.
    /// </summary>
    private void InitRandom()
    {
        // This local list only supplies the entry count for the third group; the mapIndex0 field
        // is untouched.
        List<string> mapIndex0 = new List<string>(MapData.mapIndex[CurMapModelID, 0].Split(','));
        s_RandomVec = new int[(MapModelEndNum / 2) + 2];
        s_RandomVec[0] = 0;
        s_RandomVec[1] = 0;
        int slot = 0;
        // The length is (MapModelEndNum / 2) + 2, so 5 or less means a budget of 7 or below; for
        // theme 4's budget of 6, slots 2 and 3 get positions 1 and 2.
        if (s_RandomVec.Length <= 5)
        {
            s_RandomVec[2] = 1;
            s_RandomVec[3] = 2;
        }
        else
        {
            List<int> mapIndex01 = new List<int>();
            for (int i = 1; i <= 10; i++)
            {
                mapIndex01.Add(i);
            }
            List<int> mapIndex02 = new List<int>();
            for (int i = 11; i <= 20;i++ )
            {
                mapIndex02.Add(i);
            }

            List<int> mapIndex03 = new List<int>();
            for (int i = 21; i < mapIndex0.Count; i++)
            {
                mapIndex03.Add(i);
            }

            // The bound is 17 for a budget of 40, so i runs 1 to 16. Those are exactly the mapNum
            // values reached while CurNewMapBoxNum is below 30: the k-th added piece sees a count
            // of 2k - 1 and mapNum k + 1, and 2k - 1 < 30 holds up to k = 15.
            for (int i = 1; i < ((MapModelEndNum / 2) - 5) + 2; i++)
            {

                if (i <= 5)
                {
                    int cur = UnityEngine.Random.Range(0, mapIndex01.Count);
                    slot = mapIndex01[cur];
                    mapIndex01.RemoveAt(cur);
                }
                else if (i > 5 && i <= 10)
                {
                    int cur = UnityEngine.Random.Range(0, mapIndex02.Count);
                    slot = mapIndex02[cur];
                    mapIndex02.RemoveAt(cur);
                }
                else
                {

                    // Six picks from 21 upward need column 0 to hold at least 27 entries. With
                    // fewer, Random.Range(0, 0) returns 0 and indexing the empty list throws.
                    int cur = UnityEngine.Random.Range(0, mapIndex03.Count);
                    slot = mapIndex03[cur];
                    mapIndex03.RemoveAt(cur);
                }

                // Each pick is removed from its pool, so no position repeats within a group.
                s_RandomVec[i] = slot;
            }
        }
    }
    /// <summary>
    /// Order matters. ObstacleData must load before InitRandom and addMapCache read mapIndex, and
    /// initPathData must create MapBoxPathList key 0 before getNewRoute writes to it; otherwise the
    /// dictionary indexer throws KeyNotFoundException.
    /// </summary>
    void init()
    {
        MapView = gameObject.GetComponent<MapViewScript>();
        MapData = gameObject.GetComponent<ObstacleData>();
        MapData.Start();
        InitRandom();
        MapData.addMapCache(CurMapModelID);

        initPathData();

        // This call takes getNewRoute's opening branch, because CurMapEndV3 and CurAllPathLength
        // are still zero.
        MapView.addMapBox(getNewRoute());

        // Looked up by name; setMapMove and initMapModel send messages to it.
        playerObj = GameObject.Find("Player");
    }


    /// <summary>
    /// Switches to the next theme. It resets counters and path totals, picks the theme id, reloads
    /// the theme's data and lays its first piece. CurAllPathLength and CurMapEndV3 go back to zero,
    /// so every theme restarts at the origin.
    /// </summary>
    private void initMapModel()
    {
        
        MapData.Start();
        mapIndex0.Clear();
        mapIndex1.Clear();
        mapIndex5.Clear();
        mapIndex9.Clear();

        DisPosList.Clear();

        CurMapModelEndDistance = 0;

        CurObstacleEndDis = 300;

        CurThroughRouteNum = 0;

        CurNewMapBoxNum = 1;
        mapNum = 1;


        CurBentAddAngle = 0;
        NextBentAddAngle = 0;
        CurMapEndV3 = Vector3.zero;
        

        CurDirection = 1;
        NextDistance = 1;


        CurRolePathDistance = 0;
        CurRoleDistance = 0;
        CurRoleSpeed = 0;
        CurThroughDistance = 0;

        CurMapBoxPathIndex = 0;
        NextMapBoxPathIndex = 0;

        CurPathPos = Vector3.zero;
        NextPathPos = Vector3.zero;

        CurPathLength = 0f;
        CurAllPathLength = 0f;

        RecordObstacle01 = 0;

        // Starting from 1 and 1, SwarModelID and the rotation below both move to 2, then 3, then
        // back to 1.
        if (!IsSwar && !Swarbol)
        {
            SwarModelID++;
            if (SwarModelID > 3)
            {
                SwarModelID = 1;
            }
        }
        // From theme 4 the id becomes SwarModelID. Because Swarbol kept SwarModelID still, that is
        // the theme that was running when theme 4 began.
        if (CurMapModelID == 1)
        {
            CurMapModelID = 2;
        }
        else if (CurMapModelID == 2)
        {
            CurMapModelID = 3;
        }
        else if (CurMapModelID == 3)
        {
            CurMapModelID = 1;
        }
        else if (CurMapModelID == 4)
        {
            CurMapModelID = SwarModelID;
        }


        // IsSwar overrides the rotation, so theme 4 can follow any theme.
        if (IsSwar)
            CurMapModelID = 4;


        // DontRequireReceiver means no error is raised if nothing on Player handles
        // ChangMapResetPos.
        playerObj.SendMessage("ChangMapResetPos", CurMapModelID, SendMessageOptions.DontRequireReceiver);

        // Must be set before InitRandom, which sizes s_RandomVec from MapModelEndNum.
        if (CurMapModelID == 4)
        {
            MapModelEndNum = 6;
            isBossModel = false;
        }
        else
            MapModelEndNum = 40;

        InitRandom();
        MapData.addMapCache(CurMapModelID);

        // CurbossNum grows by one per counted piece, so with 20 pieces per theme it reaches 40
        // after two full themes.
        if (CurbossNum >= 40)
        {

            isBossModel = true;
            CurbossNum = 0;
        }
        Resources.UnloadUnusedAssets();
        CurMapNum++;

        MapView.Setup(CurMapModelID);
        // isCurMapModelEnd is still true here, which sends getNewRoute into its theme-start
        // branch: a 1000-long straight at the origin, making CurAllPathLength 1000.
        MapView.addMapBox(getNewRoute()); 
        tempv = Vector3.zero;
        
        // Cleared only after getNewRoute, which needs the flag set to take the theme-start branch.
        isCurMapModelEnd = false;
        if (isChallengeModle)
            isBossModel = false;
        if (CurMapModelID != 4 && isBossModel)
        {
            
            GameObject.Find("Player").SendMessage("StartCountDonwBossComing", SendMessageOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    /// Each call takes the role's travelled distance and speed and returns its world point on the
    /// current straight. That point is the piece start plus the distance into the piece along +x,
    /// projected one frame ahead. A call that switches theme returns Vector3.zero instead.
    /// </summary>
    public Vector3 setMapMove(float RoleDis, float Speed)
    {
        // Near the start of a run, with RoleDis under 10, MapView.ClearMen is called.
        if (RoleDis < 10)
            MapView.ClearMen();
        // A finished theme switches when the role is within 80 units of its end, with Speed added
        // once, unscaled by deltaTime. Example: end 20000 and speed 150 switch at RoleDis 19770.
        // IsSwar is cleared before initMapModel so the normal rotation applies, and Swarbol only
        // after it.
        if (isCurMapModelEnd && (RoleDis + Speed >= CurMapModelEndDistance - 80))
        {
            IsSwar = false; initMapModel(); Swarbol = false; return Vector3.zero;
        }


        // Swarbol is set before initMapModel so SwarModelID stays on the running theme while theme
        // 4 plays.
        if (IsSwar)
        {
            Swarbol = true;

            initMapModel();
            IsSwar = false;
            return Vector3.zero;
        }

        CurRoleDistance = RoleDis;
        CurRoleSpeed = Speed;

        // Hides map objects from 50 units behind the role.
        MapView.HideMapObj(CurRoleDistance - 50f);

        Vector3 Direction_Pos;

        // Distance into the current piece. Example: RoleDis 1490, Speed 300, deltaTime 0.02 and
        // CurThroughDistance 1000 give 496; with CurPathLength 1000 the fraction is 0.496.
        float getDisTemp = RoleDis + Speed*Time.deltaTime - CurThroughDistance;
        // Landing exactly on the end is pushed above 1 so the piece switch below fires.
        if (getDisTemp == CurPathLength)
        { CurRolePathDistance = 1.001f; }
        else
        {
            CurRolePathDistance = float.Parse((getDisTemp / CurPathLength).ToString());
        }


        // Only one piece is passed per call; a bigger jump is caught up on later calls.
        if (CurRolePathDistance >= 1f)
        {
            

            CurThroughRouteNum++;

            CurThroughDistance += CurPathLength;
            CurMapBoxPathIndex = NextMapBoxPathIndex;
            CurPathLength = NextPathLength;
            // A parsed fraction of exactly 1 would put the role at 0 in the new piece; adding 2
            // places it at 2.
            if (CurRolePathDistance == 1f)
            {
                RoleDis = RoleDis+2f;
            }
            getDisTemp = RoleDis + Speed*Time.deltaTime - CurThroughDistance;

            CurRolePathDistance = float.Parse((getDisTemp / CurPathLength).ToString());
            CurPathPos = NextPathPos;

            // A straight copies its pending start and end (slots 2 and 3) into the current slots 0
            // and 1, from which the position below is measured.
            if (CurMapBoxPathIndex == 0)
            {
                MapBoxPathList[0][0] = MapBoxPathList[0][2];
                MapBoxPathList[0][1] = MapBoxPathList[0][3];
            }

        }
        // Heading code 1 (+x) is used here whatever CurDirection holds.
        Direction_Pos = getDirectionPos(1, (CurPathLength * CurRolePathDistance), 0) + MapBoxPathList[0][0];

        
        // Keeps at least 800 units of path laid ahead of the role, adding at most one piece per
        // call. Once the theme's budget is spent, no more pieces are added.
        if (!isCurMapModelEnd && CurAllPathLength - RoleDis < 800f)
        {
            
             object[] newRoute = getNewRoute();
             int _mapIndex = (int)newRoute[0];
   
             if (!isBossModel)
             {
                 CurNewMapBoxNum+=2;
                 CurbossNum++;
               
                 // The count is odd, so the modulo test passes at 5, 15, 25 and 35. Below speed
                 // 180, each of those adds 10 to the run speed.
                 if (CurRoleSpeed < 180 && CurNewMapBoxNum % 5 == 0)
                 {
                     if(!isChallengeModle)
                        playerObj.SendMessage("ShowHarderTip");
                     playerObj.SendMessage("ControllRunSpeed",10f);
                     CurRoleSpeed += 10;
                 }
             }
                

             // With a budget of 40 this first holds at 41, after 20 added pieces; with 6 it holds
             // at 7, after 3.
             if (CurNewMapBoxNum >= MapModelEndNum)
             {
                 
                 isCurMapModelEnd = true;
                 CurMapModelEndDistance = CurAllPathLength;

             }
    
             MapView.addMapBox(newRoute); 

        }

        updateVS();
        return Direction_Pos;
    }

    /// <summary>
    /// Ends boss mode, so added pieces count toward the budget again. The Player is told to raise
    /// its speed by 5.
    /// </summary>
    public void endBossModel()
    {
        
        CurObstacleEndDis = CurRoleDistance + 700;
        isBossModel = false;

        if(!isChallengeModle)
            playerObj.SendMessage("ShowHarderTip");
        playerObj.SendMessage("ControllRunSpeed", 5f);
    }


    /// <summary>
    /// Stores the end of the piece just placed and commits the heading it ends in. When the theme
    /// is ending, the end marker goes 900 units along the next heading from the next piece's start
    /// if that piece is a straight, otherwise at endPos, turned to that heading's angle.
    /// </summary>
    public void setAddMapEnd(Vector3 endPos)
    {
        CurMapEndV3 = endPos;
        CurDirection = NextDistance;
        if (isCurMapModelEnd)
        {
            if(NextMapBoxPathIndex == 0)
                endPos = getDirectionPos(getDirection(NextDistance), 900, 0)+NextPathPos;

            MapView.setMen(endPos, getDirectionAngle(NextDistance));
        }

    }



    /// <summary>
    /// Returns one of three orders of -1, 0 and 1. The int Random.Range excludes its upper bound,
    /// so num is 1 to 29: 1 to 10 give the first order, 11 to 20 the second and 21 to 29 the third.
    /// </summary>
    private int[] getRandomPos()
    {

        int num =  Random.Range(1, 30);
        if (num < 11)
        {

            return new int[] { -1, 0, 1 };
        }
        else if (num < 21)
        {
            return new int[] { 0, 1, -1 };
        }
        else if (num < 31)
        {

            return new int[] { 1, -1, 0 };
        }
        else
        
            return new int[] { -1, 0, 1 };
        

    }
    /// <summary>
    /// index ::: 0 :: is on the current path line, 1 :: percent on the line,
    /// 2 :: path index, 3 :: line start position, 4 :: distance
    /// </summary>
    /// <param name="Distance"> Distance of role</param>
    /// <returns></returns>
    private object[] getMapDistanceInfo(float Distance)
    {
        object[] _obj = new object[5];

        float _getpercentDis;
        bool _isCurrentLine = true;
        float _getDisTemp = 0;

        _getDisTemp = (Distance - CurThroughDistance);
        // A distance exactly at the current piece's end is moved 2 units into the next piece, and
        // slot 4 returns the moved distance.
        if (Distance - CurThroughDistance == CurPathLength)
        {
            Distance += 2;
        }

        _getpercentDis = float.Parse(((Distance - CurThroughDistance) / CurPathLength).ToString());

        // Past the current piece, the fraction is measured from the next piece's start over its
        // length. Example: through 1000, current length 1000, next length 1000 and distance 2500
        // give 0.5 on the next piece.
        if (_getpercentDis >= 1 )
        {
            _getpercentDis = float.Parse(((Distance - (CurThroughDistance + CurPathLength)) / NextPathLength).ToString());
            _isCurrentLine = false;
        }


        int _mapNum;
        Vector3 _mapV3;
        if (_isCurrentLine)
        {
            _mapNum = CurMapBoxPathIndex;
            _mapV3 = CurPathPos;
        }
        else
        {
            _mapNum = NextMapBoxPathIndex;
            _mapV3 = NextPathPos;
        }
        _obj[0] = _isCurrentLine;
        _obj[1] = _getpercentDis;
        _obj[2] = _mapNum;
        _obj[3] = _mapV3;
        _obj[4] = Distance;

        return _obj;
    }



    /// <summary>
    /// Position for a route distance, moved sideways by Offset. Offset-free data is cached by exact
    /// distance, so one entry serves every Offset until the theme changes. Returned slots are
    /// position, heading angle, fraction along the piece and piece key.
    /// </summary>
    private object[] getMapPos(float dis, int Offset)
    {

        object[] _getobj;
        int _mapType = 0;
        Vector3 v3 = Vector3.zero;

        Vector3 perV3;
        Vector3 pointV3;

        float percentDis;
        float angle;

        int _dir;

        // On a cache hit, slot 0 is the type, slot 4 the fraction and slot 5 the angle; the
        // position is rebuilt with the requested Offset.
        if (DisPosList.ContainsKey(dis))
        {
            _getobj = DisPosList[dis];
            angle = float.Parse(string.Empty + _getobj[5]);
            _mapType = (int)_getobj[0];
            percentDis = float.Parse(string.Empty + _getobj[4]);


            // Corners store a chord, a unit perpendicular and the curve point, and the result adds
            // them with the perpendicular scaled by Offset.
            if (_mapType > 0 && _mapType < 9)
            {
                v3 = (Vector3)_getobj[1];
                perV3 = (Vector3)_getobj[2];
                pointV3 = (Vector3)_getobj[3];
                v3 = v3 + perV3 * Offset + pointV3;

            }
            else if (_mapType == 0)
            {
                // A straight stores its point and heading, and Offset moves the point sideways
                // through getDirectionPos.
                v3 = (Vector3)_getobj[1];
                _dir = (int)_getobj[2];
                v3 += getDirectionPos(_dir, 0, Offset);
             }
        }
        else
        { 
            Vector3 v = Vector3.zero;


            object[] _obj = new object[6];

            // On a miss, getMapDistanceInfo finds the piece and fraction, and
            // getMapDistancePosInfo turns them into geometry that is stored for later calls.
            _getobj = getMapDistancePosInfo(getMapDistanceInfo(dis));
            

            angle = float.Parse(string.Empty + _getobj[0]);


            _mapType = ((int)_getobj[3]);

            _obj[5] = angle;
            _obj[0] = _mapType;

            percentDis = float.Parse(string.Empty+((object[])_getobj[2])[1]);
            _obj[4] = percentDis;

            if (_mapType > 0 && _mapType < 9)
            {
                v3 = (Vector3)_getobj[4];
                perV3 = (Vector3)_getobj[5];
                pointV3 = (Vector3)_getobj[6];

                

                _obj[1] = v3;
                _obj[2] = perV3;
                _obj[3] = pointV3;

                v3 = v3 + perV3 * Offset + pointV3;

            }
            else
            {
                v3 = (Vector3)_getobj[4];
                _dir = (int)_getobj[5];

                _obj[1] = v3;
                _obj[2] = _dir;
                _obj[3] = 0;

                v3 += getDirectionPos(_dir, 0, Offset);
            }

            // Add is reached only when the key is absent, so it cannot hit a duplicate key.
            DisPosList.Add(dis, _obj);
        }

        return new object[] { v3, angle,percentDis,_mapType };
    }

    /// <summary>
    /// index:: 0 is angle
    /// 2 is the data of current map way
    /// 3 is type
    /// 
    /// if current type is single direction line or slope
    /// 4 position v3
    /// 5 current direction
    /// 
    /// if current type is 90 angle corner
    /// 4 guide line
    /// 5 perpendicular of the guide line
    /// 6 position v3
    ///  
    /// </summary>
    /// <param name="arr">the data of current map way</param>
    /// <returns></returns>
    private object[] getMapDistancePosInfo(object[] arr)
    {

        Vector3 _tempV3 = Vector3.zero,_tempV2_2 = Vector3.zero, _tempV2_1 = Vector3.zero, _tempV2_3=Vector3.zero;

        float _getAngle = 0;

        Vector3 _mapStartPos, _mapEndPos;

        int _getDir = 0;

        object[] _getobj = new object[7];

        // Unpacks the five-slot array from getMapDistanceInfo.
        bool _isCurrentLine= bool.Parse(string.Empty + arr[0]);
        float _getDistance=float.Parse(string.Empty + arr[1]);
        int _mapIndex=(int)arr[2];
        Vector3 _mapV3=(Vector3)arr[3];

        // For a straight, the point is start plus heading times fraction times a length of 1300 in
        // theme 4 and 1000 otherwise. Example: start (2000,0,0), end (3000,0,0), fraction 0.25 in
        // theme 1 give (2250,0,0).
        if (_mapIndex == 0)
        {

            _tempV3 = Interp(MapBoxPathList[_mapIndex], _getDistance, _mapV3);

            if (_isCurrentLine)
            {
                _mapStartPos = MapBoxPathList[_mapIndex][0];
                _mapEndPos = MapBoxPathList[_mapIndex][1];
            }
            else
            {
                _mapStartPos = MapBoxPathList[_mapIndex][2];
                _mapEndPos = MapBoxPathList[_mapIndex][3];
            }
            _getDir = getDirection(_mapStartPos, _mapEndPos);

            _tempV2_1 = getDirectionV3(_getDir);
            if (CurMapModelID == 4)
            {
                _tempV3 = _tempV2_1 * (1300f * _getDistance) + _mapStartPos;
            }
            else
            {

                _tempV3 = _tempV2_1 * (1000f * _getDistance) + _mapStartPos;
            }
            _getAngle = getDirectionAngle(_getDir);
        }
        else if (_mapIndex > 0 && _mapIndex < 9)
        {
            // Points 0.001 either side of the fraction give a short chord along the curve.
            _tempV3 = Interp(MapBoxPathList[_mapIndex], _getDistance, _mapV3);
            _tempV2_2 = Interp(MapBoxPathList[_mapIndex], _getDistance + 0.001f, _mapV3);
            _tempV2_3 = Interp(MapBoxPathList[_mapIndex], _getDistance - 0.001f, _mapV3);
            _tempV2_1 = (_tempV2_2 - _tempV2_3);

            _getAngle = getAngle(_mapIndex, _getDistance);

            //////////////////////////////////////////////////////////////
            float ang = 90 * Mathf.Deg2Rad;   // to convert the bearing to radians

            _tempV2_2 = Vector3.zero;

            // Rotating the chord by 90 degrees in the x-z plane maps (x, z) to (-z, x); after
            // normalizing, a chord along +x gives +z, the same sideways direction getDirectionPos
            // uses for heading 1.
            _tempV2_2.x = Mathf.Cos(ang) * _tempV2_1.x - Mathf.Sin(ang) * _tempV2_1.z;
            _tempV2_2.z = Mathf.Sin(ang) * _tempV2_1.x + Mathf.Cos(ang) * _tempV2_1.z;
            
            _tempV2_2.Normalize();
            
        }
        else if (_mapIndex > 8)
        {
            _tempV3 = Interp(MapBoxPathList[_mapIndex], _getDistance, _mapV3);
            // Slope keys 9 to 12 map to headings 1 to 4 by subtracting 8.
            _getDir = _mapIndex - 8;
            _getAngle = getDirectionAngle(_getDir);
        
        }



        // Slot 1 is not written.
        _getobj[0] = _getAngle;
        _getobj[2] = arr;
        _getobj[3] = _mapIndex;

        if (_mapIndex > 0 && _mapIndex < 9)
        {
            _getobj[4] = _tempV2_1;
            _getobj[5] = _tempV2_2;
            _getobj[6] = _tempV3;
        }
        else
        {
            _getobj[4] = _tempV3;
            _getobj[5] = _getDir;
            _getobj[6] = 0f;
        }



        return _getobj;
    }


    /// <summary>
    /// index:: 0 is percent of the path line
    /// 1 is isCurrent
    /// </summary>
    /// <param name="Distance"></param>
    /// <returns></returns>
    private object[] getPathPercentDis(float Distance)
    {
        // Same split as getMapDistanceInfo without the 2-unit nudge. It returns the fraction on
        // the current or next piece and logs an error if the distance lies beyond the next piece
        // too.
        bool _isCurrent = true;

        float _getPercent = (Distance - CurThroughDistance) / CurPathLength;

        

        if (_getPercent >= 1)
        {

            _getPercent = float.Parse(((Distance - (CurThroughDistance + CurPathLength)) / NextPathLength).ToString());
            _isCurrent = false;
            if (_getPercent >= 1)
            {
                Debug.LogError("getRoleFrontPathPos " + Distance + " " + _getPercent);
            }
        }

        return new object[] { _getPercent, _isCurrent };
    }


    /// <summary>
    /// Heading in degrees partway through a corner, starting from CurBentAddAngle. Keys 5 to 8 add
    /// up to 90 and keys 1 to 4 subtract up to 90, matching getDirectionAngle, where -z is 90 and
    /// +z is -90. Example: 0, key 6, fraction 0.5 gives 45. Other keys give 0.
    /// </summary>
    private float getAngle(int index, float PercentDis)
    {
        float _getAngle = 0;

        // NextBentAddAngle is wrapped once by 360; for example 270 becomes -90 and -270 becomes
        // 90.
        if (NextBentAddAngle > 180)
        {
            NextBentAddAngle = NextBentAddAngle - 360;
        }
        else if (NextBentAddAngle < -180)
        {

            NextBentAddAngle = 360 + NextBentAddAngle;
            
        }
       
        if (index > 4 && index < 9)
        {


            _getAngle = CurBentAddAngle + PercentDis * 90f;

          

        }
        else if (index > 0 && index < 5)
        {
            _getAngle = CurBentAddAngle + PercentDis * -90f;


        }

        return _getAngle;
    }

    /// <summary>
    /// Rotates a 2D vector counterclockwise by an angle in degrees, using 57.3 as degrees per
    /// radian; (1, 0) by 90 gives about (0, 1).
    /// </summary>
    Vector2 rotateAlongZAxis(Vector2 inputVector, float angletoRotate)
    {
        Vector2 _result = Vector2.zero;
        angletoRotate /= 57.3f;
        _result.x = Mathf.Cos(angletoRotate) * inputVector.x - Mathf.Sin(angletoRotate) * inputVector.y;
        _result.y = Mathf.Sin(angletoRotate) * inputVector.x + Mathf.Cos(angletoRotate) * inputVector.y;

        return _result;
    }
    /// <summary>
    /// index::0 is getMapIndex
    /// 1 is current Prefab Index
    /// 2 is Start Pos
    /// 3 is current Direction
    /// 4 is Current record distance
    /// </summary>
    /// <returns></returns>
    private object[] getNewRoute()
    {

        int _index = 0;

        int _prefabIndex = 0;

        int _turnStep = 0;

        object[] _obj = new object[5];

        // Theme start: the first entry of column 0 as a 1000-long straight at the origin. Straight
        // key 0's current slots are reset to run from (0,0,0) to (1000,0,0).
        if (isCurMapModelEnd)
        {

            mapIndex0 = new List<string>(MapData.mapIndex[CurMapModelID, 0].Split(','));

            _prefabIndex = int.Parse(mapIndex0[0]);
            mapIndex0.Remove(mapIndex0[0]);

            _obj[0] = 0;
            _obj[1] = _prefabIndex;
            _obj[2] = Vector3.zero;
            _obj[3] = CurDirection;

            CurPathLength = 1000f;
            CurAllPathLength += CurPathLength;
            _obj[4] = CurAllPathLength;
            CurPathPos = Vector3.zero;
            CurMapBoxPathIndex = 0;
            MapBoxPathList[0][0] = Vector3.zero;
            MapBoxPathList[0][1] = new Vector3(1000f, 0f, 0f);

            return _obj;
        }

        // Run start, reached from init before any end has been stored; it builds the same opening
        // piece.
        if (CurMapEndV3 == Vector3.zero && CurAllPathLength == 0)
        {

            //convert text to string array
            mapIndex0 = new List<string>(MapData.mapIndex[CurMapModelID,0].Split(','));

            
            _prefabIndex = int.Parse(mapIndex0[0]);
            mapIndex0.Remove(mapIndex0[0]);

            
            _obj[0] = 0;
            _obj[1] = _prefabIndex;
            _obj[2] = Vector3.zero;
            _obj[3] = CurDirection;


            CurMapBoxPathIndex = 0;
            MapBoxPathList[0][0] = Vector3.zero;
            MapBoxPathList[0][1] = new Vector3(1000f, 0f, 0f);

            CurPathLength = 1000f;
            CurPathPos = Vector3.zero;


            CurAllPathLength += CurPathLength;
            _obj[4] = CurAllPathLength;


            return _obj;
        }

        // With min and max both 1, getRandom returns 1 + value * 0 = 1, which selects the straight
        // branch.
        int kind = getRandom(1, 1);

        // kind picks the piece: 1-4 straight, 5-8 a mirrored corner, 9-12 an unmirrored
        // corner, 13-16 a slope.
        if (kind > 0 && kind < 5)
        {
            if (!isBossModel && !isNewPlayer)
            {
                mapNum++;
            }
      

           
            // The next straight starts 1000 units along +x from the stored end of the last piece.
            NextPathPos = getDirectionPos(1, 1000f, 0f) + CurMapEndV3;
            NextPathLength = 1000f;
            MapBoxPathList[0][2] = NextPathPos;
            MapBoxPathList[0][3] = NextPathPos;
            
            
            // Boss and new-player modes reuse column 0's first entry.
            if (isBossModel || isNewPlayer)
            {

                //convert text to string array
                mapIndex0 = new List<string>(MapData.mapIndex[CurMapModelID, 0].Split(','));

                _prefabIndex = int.Parse(mapIndex0[0]);

            }
            else if(CurNewMapBoxNum >= MapEndLength)
            {
                //convert text to string array
                mapIndex0 = new List<string>(MapData.mapIndex[CurMapModelID, 1].Split(','));

                // The count is odd, so with the defaults the first column-1 straight comes at 31
                // and takes the list's first entry; later ones are random.
                if (CurNewMapBoxNum >= 30 && CurNewMapBoxNum < 32)
                {
                    _prefabIndex = int.Parse(mapIndex0[0]);
                }
                else
                {

                    _prefabIndex = UnityEngine.Random.Range(0, mapIndex0.Count);
                    _prefabIndex = int.Parse(mapIndex0[_prefabIndex]);
                }
            }
            else
            {
                //convert text to string array
                mapIndex0 = new List<string>(MapData.mapIndex[CurMapModelID, 0].Split(','));
				// Outside theme 4 the shuffled s_RandomVec gives the column-0 position for this
				// mapNum; in theme 4 a random entry is used.
				if(!Swarbol)
				{
					_prefabIndex = s_RandomVec[mapNum];
					
                    _prefabIndex = int.Parse(mapIndex0[_prefabIndex]);
				
                }

                else
                {
                    //convert text to string array
                    mapIndex0 = new List<string>(MapData.mapIndex[CurMapModelID, 0].Split(','));

                    _prefabIndex = UnityEngine.Random.Range(0, mapIndex0.Count);
                    _prefabIndex = int.Parse(mapIndex0[_prefabIndex]);

                }
               
            }
           
            _obj[0] = 0;
            _obj[1] = _prefabIndex;
            _obj[2] = NextPathPos;
            _obj[3] = CurDirection;

            NextDistance = CurDirection;

            NextMapBoxPathIndex = 0;
            
            CurAllPathLength += NextPathLength;
            
       
            _obj[4] = CurAllPathLength;
        }
        else if (kind > 4 && kind < 9)
        {

            _turnStep = -1;
            NextPathPos = CurMapEndV3;

            // Corner turning to CurDirection - 1, wrapped, drawn from column 1 under piece key
            // CurDirection, one of the mirrored tables.
            if (mapIndex1.Count == 0)
            {
                mapIndex1 = new List<string>(MapData.mapIndex[CurMapModelID, 1].Split(','));
            }

            _prefabIndex = UnityEngine.Random.Range(0, mapIndex1.Count - 1);
            _prefabIndex = int.Parse(mapIndex1[_prefabIndex]);


            Debug.Log(_prefabIndex+" "+ mapIndex1.Count);

            _obj[0] = 1;
            _obj[1] = _prefabIndex;
            // The drawn entry is removed, so later corners pick others until the pool empties and
            // is reloaded.
            mapIndex1.Remove(_prefabIndex.ToString());

            _obj[2] = CurMapEndV3;
            _obj[3] = CurDirection;


            NextDistance = getDirection(CurDirection + _turnStep);

            NextMapBoxPathIndex = CurDirection;
            NextPathLength = this.BentPathLength;
           
            CurAllPathLength += NextPathLength;
            _obj[4] = CurAllPathLength;
        }
        else if (kind > 8 && kind < 13)
        {

            // Corner turning to CurDirection + 1, wrapped, from column 2 under key CurDirection +
            // 4, one of the unmirrored tables.
            _turnStep = 1;
            NextPathPos = CurMapEndV3;

            if (mapIndex5.Count == 0)
            {
                mapIndex5 = new List<string>(MapData.mapIndex[CurMapModelID, 2].Split(','));
            }

            _prefabIndex = UnityEngine.Random.Range(0, mapIndex5.Count - 1);
            _prefabIndex = int.Parse(mapIndex5[_prefabIndex]);

            Debug.Log(_prefabIndex + " " + mapIndex5.Count);

            _obj[0] = 5;
            _obj[1] = _prefabIndex;

            mapIndex5.Remove(_prefabIndex.ToString());


            _obj[2] = CurMapEndV3;
            _obj[3] = CurDirection;


            NextDistance = getDirection(CurDirection + _turnStep);
            NextMapBoxPathIndex = CurDirection + 4;
            NextPathLength = this.BentPathLength;

            CurAllPathLength += NextPathLength;
            _obj[4] = CurAllPathLength;
        }
        else if (kind > 12 && kind < 17)
        {

            // A slope keeps the heading; it uses column 3, key CurDirection + 8 and length
            // SlopePathLength.
            NextPathPos = CurMapEndV3;

            Debug.Log(CurMapEndV3 + " " + NextPathPos + " " + CurDirection);
			
			if (mapIndex9.Count == 0)
            {
                mapIndex9 = new List<string>(MapData.mapIndex[CurMapModelID, 3].Split(','));
            }

		
			
            _prefabIndex = UnityEngine.Random.Range(0, mapIndex9.Count - 1);
            _prefabIndex = int.Parse(mapIndex9[_prefabIndex]);
			        Debug.Log(_prefabIndex + " " + mapIndex9.Count);

            _obj[0] = 9;
            _obj[1] = _prefabIndex;

            mapIndex9.Remove(_prefabIndex.ToString());

            _obj[2] = NextPathPos;
            _obj[3] = CurDirection;

            NextDistance = CurDirection;

            NextMapBoxPathIndex = CurDirection + 8;
            NextPathLength = this.SlopePathLength;

            CurAllPathLength += NextPathLength;
            _obj[4] = CurAllPathLength;
        }




        return _obj;
    }

    /// <summary>
    /// Shared by all instances; InitRandom replaces the array for each theme.
    /// </summary>
    public static int[] s_RandomVec = new int[32];


    /// <summary>
    /// Returns min plus a truncated share of (max - min). Random.value includes 1.0, so (1, 5)
    /// gives 1 to 4 and gives 5 only when the value is exactly 1. Equal bounds give min, and min
    /// above max returns min.
    /// </summary>
    private int getRandom(int min,int max)
    {
        
        if (min > max)
        {

            return min;
        }
        else
        {

            return (int)(min + UnityEngine.Random.value * (max - min));
        }
    }

    /// <summary>
    /// 
    /// 0  - on current direction straight trail
    /// 1 - 4 90 angle corner turning one way
    /// 5 - 8 90 angle corner turning the other way
    /// 9 - 12 slope way
    /// 
    /// </summary>
    private void initPathData()
    {


        // Slots 2 and 3 stay zero until getNewRoute fills them.
        Vector3[] pos1 = new Vector3[4];
        pos1[0] = new Vector3(0f, 0f, 0f);
        pos1[1] = new Vector3(1000f, 0f, 0f);
        MapBoxPathList.Add(0, pos1);
       


        // The first and last rows only shape the spline ends. Interp gives element 1 at t 0 and
        // element 51 at t 1, so the corner runs from (0,0,0) to (800,0,-800).
        Vector3[] v1 = new Vector3[53];
        float[] coords ={
		        -24.92104f, 0              ,3.313596f ,
                0           , 0            ,0,
                24.92104f  , 0             ,-3.313596f,
                49.90504f ,0              ,-6.120805f,
                74.91663f ,0              ,-8.646799f,
                99.93462f ,0              ,-11.10832f,
                124.9395f ,0              ,-13.71995f,
                149.9029f ,0             ,-16.70075f,
                174.7858f ,0             ,-20.28139f,
                199.5316f ,0             ,-24.7101f,
                224.051f  ,0             ,-30.25537f,
                248.2106f ,0             ,-37.19569f,
                271.9544f ,0             ,-45.45487f,
                295.3069f ,0             ,-54.76186f,
                318.2906f ,0             ,-64.95093f,
                340.9276f ,0             ,-75.88815f,
                363.2454f ,0             ,-87.46644f,
                385.2682f ,0             ,-99.59523f,
                407.0222f ,0             ,-112.1973f,
                428.5365f ,0             ,-125.2041f,
                449.8433f ,0             ,-138.5486f,
                470.7976f ,0             ,-152.4325f,
                491.1515f ,0             ,-167.1808f,
                510.8184f ,0             ,-182.8333f,
                529.7565f ,0             ,-199.3548f,
                548.012f  ,0             ,-216.6347f,
                565.707f  ,0             ,-234.4876f,
                583.0273f ,0             ,-252.7094f,
                600.1105f ,0             ,-271.1453f,
                616.8057f ,0             ,-289.9317f,
                632.8802f ,0             ,-309.2488f,
                648.1406f ,0             ,-329.2102f,
                662.4758f ,0             ,-349.8555f,
                675.8502f ,0             ,-371.1399f,
                688.2991f ,0             ,-392.9773f,
                700.0176f ,0             ,-415.213f,
                711.2121f ,0             ,-437.7176f,
                721.9607f ,0             ,-460.4378f,
                732.2975f ,0             ,-483.3512f,
                742.2252f ,0             ,-506.4446f,
                751.7237f ,0             ,-529.7208f,
                760.744f  ,0              ,-553.1865f,
                769.1996f ,0             ,-576.8584f,
                776.9426f ,0             ,-600.768f,
                783.6706f ,0             ,-624.9812f,
                788.8154f ,0             ,-649.5793f,
                792.3661f ,0             ,-674.4576f,
                794.5781f ,0             ,-699.4884f,
                795.8787f ,0             ,-724.5876f,
                796.8183f ,0             ,-749.6998f,
                797.9979f ,0             ,-774.8033f,
                800        ,0             ,-800,
                802.0021f ,0             ,-825.1967f 
        };
        int count = 53*3;
        int index = 0;
        
        for(int i = 0; i < count; i+=3)
        {
            v1[index] = new Vector3(coords[i], coords[i+1], coords[i+2]);
			index++;

        }




        // Mirror 1 negates z, so keys 1 to 4 turn from heading d to d - 1, while keys 5 to 8 keep
        // the table's turn from d to d + 1. Each Direction rotates the table to start along that
        // heading.
        MapBoxPathList.Add(1, getRotationData(v1, 1, 1));
        MapBoxPathList.Add(2, getRotationData(v1, 1, 2));
        MapBoxPathList.Add(3, getRotationData(v1, 1, 3));
        MapBoxPathList.Add(4, getRotationData(v1, 1, 4));

        MapBoxPathList.Add(5, getRotationData(v1, -1, 1));
        MapBoxPathList.Add(6, getRotationData(v1, -1, 2));
        MapBoxPathList.Add(7, getRotationData(v1, -1, 3));
        MapBoxPathList.Add(8, getRotationData(v1, -1, 4));

        // This table lies in the x-y plane. By the same end-row rule it runs from (0,0,0) to
        // (1200,0,0), rising and falling in y between.
        coords = new float[]{
                -24.14412f,-4.911875f ,0 ,
                0,0,0,
                24.14412f   ,4.911875f 	   ,0  ,
                48.33373f   ,9.577188f 	   ,0 ,
                72.44576f   ,14.64348f 	   ,0  ,
                96.32057f   ,20.7265f 	   ,0 ,
                119.7533f   ,28.32967f 	   ,0 ,
                142.7691f   ,37.12433f 	   ,0 ,
				165.6112f   ,46.36268f 	   ,0 ,
				188.5491f   ,55.36007f 	   ,0 ,
				211.7674f   ,63.60344f 	   ,0 ,
				235.042f   ,71.69399f 	   ,0 ,
				258.4244f   ,79.4659f 	   ,0 ,
				282.0224f , 86.55427f 	   ,0 ,
				305.9184f , 92.55997f 	   ,0 ,
				330.0851f , 97.36502f 	   ,0 ,
				354.4184f , 101.2136f 	   ,0 ,
				378.855f , 104.3834f 		,0 ,
				403.3354f , 107.1607f 		,0 ,
				427.873f , 109.3808f , 0  ,
				452.4616f , 111.0046f 		,0  ,
				477.0636f , 112.2592f 		,0  ,
				501.6742f , 113.3757f 		,0  ,
				526.2993f , 114.3821f 		,0  ,
				550.928f  , 115.1624f 		,0  ,
				575.5653f , 115.6806f 		,0  ,
				600.205f  , 115.9005f 		,0  ,
				624.8447f , 115.7799f 		,0  ,
				649.4844f , 115.3493f 		,0  ,
				674.1193f , 114.6805f 		,0  ,
				698.7492f , 113.8455f 		,0  ,
				723.3768f , 113.0107f 		,0  ,
				748.0018f , 112.1161f 		,0  ,
				772.6088f , 110.8453f 		,0 ,
				797.1706f , 108.8846f 		,0  ,
				821.668f  , 106.228f 		,0  ,
				846.1059f , 103.0763f 		,0  ,
				870.4368f , 99.21075f 		,0  ,
				894.6083f , 94.42076f 		,0  ,
				918.5258f , 88.51968f 		,0   ,
				942.1769f , 81.60568f 		,0 ,
				965.6189f , 74.01088f 		,0 ,
				988.9308f , 66.04033f 		,0 ,
				1012.145f , 57.78839f 		,0 ,
				1035.048f , 48.70639f 		,0 ,
				1057.834f , 39.34257f 		,0 ,
				1080.781f , 30.37486f 		,0 ,
				1104.136f , 22.53823f 		,0 ,
				1127.917f , 16.09684f 		,0 ,
				1151.927f , 10.56537f 		,0 ,
				1176.018f , 5.388512f 		,0 ,
				1200f     , 0		 		,0   ,
				1223.982f , -5.388512f 		,0 ,
        };
       
        count = 53 * 3;
        index = 0;

        Vector3[] v2 = new Vector3[53];
        for (int i = 0; i < count; i += 3)
        {
            v2[index] = new Vector3(coords[i], coords[i + 1], coords[i + 2]);
            index++;
        }

        // z is 0 throughout this table, so mirroring leaves it unchanged and only Direction
        // matters.
        MapBoxPathList.Add(9, getRotationData(v2, 1, 1));
        MapBoxPathList.Add(10, getRotationData(v2, 1, 2));
        MapBoxPathList.Add(11, getRotationData(v2, 1, 3));
        MapBoxPathList.Add(12, getRotationData(v2, 1, 4));

        // Lengths are measured on the unrotated tables; mirroring and quarter turns do not change
        // lengths.
        this.BentPathLength = PathLength(v1);

        this.SlopePathLength = PathLength(v2);

    }

    public Vector3[] getRotationData(Vector3[] vs,int Mirror,int Direction)
    {
        int i;
        int _count=vs.Length;
        Vector3[] _v3 = new Vector3[_count];
        for (i = 0; i < _count; i++)
        {
            _v3[i] = getRotation(vs[i],  Mirror,  Direction);
        }
        return _v3;
    }
    

	/// <summary>
	/// Mirror 1 mirrors z. Each step past Direction 1 then turns (x, z) into (z, -x), a quarter
	/// turn. So (1,0,0) becomes (0,0,-1) at Direction 2, (-1,0,0) at 3 and (0,0,1) at 4, the same
	/// headings as getDirectionV3.
	/// </summary>
	public Vector3 getRotation(Vector3 vs,int Mirror,int Direction)
    {
		Vector3 v3 = new Vector3 (vs.x, vs.y,vs.z);
        if (Mirror == 1)
        {
            v3.z = -1f * v3.z;
        }
        
		float x;
		for (int j = 1; j < Direction; j++) 
		{
			x = v3.x;
			v3.x = v3.z;
			v3.z =x;
			v3.z = -1f*v3.z;
		}
		return v3;
	}


    /// <summary>
    /// Catmull-Rom spline through pts shifted by startPos. t is clamped to 0..2 and spread over
    /// pts.Length - 3 sections. Each section uses four consecutive points and returns the second at
    /// u 0 and the third at u 1.
    /// </summary>
    Vector3 Interp(Vector3[] pts, float t,Vector3 startPos)
    {
		t = Mathf.Clamp(t, 0, 2);
        int numSections = pts.Length - 3;
        // The section is capped at the last one, so t above 1 continues that section past its end.
        // Example: 53 points give 50 sections; t 0.5 gives section 25 and u 0, so the result is
        // pts[26] + startPos.
        int curPt = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
        float u = t * numSections - curPt;

        Vector3 a = pts[curPt]+startPos;
        Vector3 b = pts[curPt + 1] + startPos;
        Vector3 c = pts[curPt + 2] + startPos;
        Vector3 d = pts[curPt + 3] + startPos;

        return .5f * (
            (-a + 3f * b - 3f * c + d) * (u * u * u)
            + (2f * a - 5f * b + 4f * c - d) * (u * u)
            + (-a + c) * u
            + 2f * b
        );
    }


    /// <summary>
    /// Estimates arc length by summing straight chords between samples over t 0..1, with 20 samples
    /// per point: 1060 chords for 53 points.
    /// </summary>
    public float PathLength(Vector3[] path)
    {
        float distLen = 0f;
        Vector3[] newPath = path;
        Vector3 pos1 = Interp(newPath, 0,Vector3.zero);
        int times = path.Length * 20;
        for (int i = 1; i <= times; i++)
        {
            float t = ((float)i) / ((float)times);
            Vector3 pos2 = Interp(newPath, t, Vector3.zero);
             distLen+=Vector3.Distance(pos1, pos2);
            pos1 = pos2;
        }
        return distLen;
    }

    /// <summary>
    /// Axis vector from pos1 toward pos2. The points must differ in exactly one of x and z and be
    /// exactly equal in the other; y is ignored. Anything else logs an error and returns +x.
    /// </summary>
    public Vector3 getDirectionV3(Vector3 pos1, Vector3 pos2)
    {


        if (pos1.x < pos2.x && pos1.z == pos2.z)
        {
            return new Vector3(1, 0, 0);
        }
        else if (pos1.x == pos2.x && pos1.z > pos2.z)
        {
            return new Vector3(0, 0, -1);
        }
        else if (pos1.x == pos2.x && pos1.z < pos2.z)
        {
            return new Vector3(0, 0, 1);
        }
        else if (pos1.x > pos2.x && pos1.z == pos2.z)
        {
            return new Vector3(-1, 0, 0);
        }
        else
        {
            Debug.LogError("getDirectionV3(Vector3 pos1,Vector3 pos2)");
            return new Vector3(1, 0, 0);
        }
    }
    /// <summary>
    /// Codes outside 1 to 4 log an error and give +x.
    /// </summary>
    public Vector3 getDirectionV3(int dir)
    {
        if (dir == 1)
        {
            return new Vector3(1, 0, 0);
        }
        else if (dir == 2)
        {
            return new Vector3(0, 0, -1);
        }
        else if (dir == 3)
        {
            return new Vector3(-1, 0, 0);

        }
        else if (dir == 4)
        {
            return new Vector3(0, 0, 1);

        }
        else
        {
            Debug.LogError("getDirectionV3(int dir)");
            return new Vector3(1, 0, 0);
        }
    }

    /// <summary>
    /// Same tests as the Vector3 overload, returning the heading code instead.
    /// </summary>
    private int getDirection(Vector3 pos1, Vector3 pos2)
    {


        if (pos1.x < pos2.x && pos1.z == pos2.z)
        {
            return 1;
        }
        else if (pos1.x == pos2.x && pos1.z > pos2.z)
        {
            return 2;
        }
        else if (pos1.x == pos2.x && pos1.z < pos2.z)
        {
            return 4;
        }
        else if (pos1.x > pos2.x && pos1.z == pos2.z)
        {
            return 3;
        }
        else
        {
            Debug.LogError("getDirection(" + pos1 + " , " + pos2 + " )");
            return 1;
        }
    }


    /// <summary>
    /// Wraps a heading pushed one step out of range: below 1 gives 4 and above 4 gives 1, so 1 - 1
    /// = 0 becomes 4 and 4 + 1 = 5 becomes 1.
    /// </summary>
    private int getDirection(int dir)
    {

        if (dir < 1)
        {
            dir = 4;
        }
        else if (dir > 4)
        {
            dir = 1;
        }
        return dir;
    }

    /// <summary>
    /// Codes outside 1 to 4 give 0.
    /// </summary>
    private float getDirectionAngle(int dir)
    {


        float a = 0;
        if (dir == 1)
        {
            a = 0;
        }
        else if (dir == 2)
        {
            a = 90;

        }
        else if (dir == 3)
        {
            a = 180;

        }
        else if (dir == 4)
        {
            a = -90;

        }
       
        return a;
    }

    /// <summary>
    /// Turns a forward amount x and a sideways amount y into world x-z for a heading. Sideways is
    /// +z when heading +x and turns with the heading; heading 2 maps (x, y) to (y, 0, -x). Unknown
    /// headings return Vector3.zero.
    /// </summary>
    public Vector3 getDirectionPos(int dir, float x, float y)
    {
        Vector3 v = new Vector3();
        if (dir == 1)
        {


            v = new Vector3(v.x + x * (1), 0, v.z + y * (1));


        }
        else if (dir == 2)
        {
            v = new Vector3(v.x + y * (1), 0, v.z + x * (-1));

        }
        else if (dir == 3)
        {

            v = new Vector3(v.x + x * (-1), 0, v.z + y * (-1));
        }
        else if (dir == 4)
        {
            v = new Vector3(v.x + y * (-1), 0, v.z + x * (1));

        }
        return v;
    }


    void addGold(int Offset, float Distance, int num)
    {
        
       
    }


    /// <summary>
    /// index 0 is left
    /// 1 is right
    /// </summary>
    /// <param name="dif"></param>
    /// <returns></returns>
    private int[] difficulties(int dif)
    {
        int[] dif1 = new int[] {0,1,2,3};
        int[] dif2 = new int[] { 4, 3, 2, 1 };
        int[] sdif = new int[2];

        if (dif <= 4)
        {
            sdif[0] = dif1[0];
        }
        else if (dif <= 8)
        {

            sdif[0] = dif1[1];
        }
        else if (dif <= 12)
        {

            sdif[0] = dif1[2];
        }
        else if (dif <= 16)
        {

            sdif[0] = dif1[3];
        }

        if (dif <= 4)
        {
            sdif[1] = dif2[0];
        }
        else if (dif <= 8)
        {

            sdif[1] = dif2[1];
        }
        else if (dif <= 12)
        {

            sdif[1] = dif2[2];
        }
        else if (dif <= 16)
        {

            sdif[1] = dif2[3];
        }


        return sdif;
    }


    /// <summary>
    /// minimum length for a type of path piece
    /// </summary>
    /// <param name="curn"></param>
    /// <param name="type" > 1 is 0-7 2 is 8 3 is 9-10 8 is 11-12 9 is 6-7</param>
    /// <returns></returns>
    private int getDisorderMinRuleLongth(int curn,int type)
    {
        
        switch (type)
        { 
            case 1:
                return curn>3?curn:3;
            
            case 2:
                return curn >3?curn:3;
            case 3:
                return curn >2?curn:2;
            default:
                Debug.LogError("getDisorderMinRuleLongth("+type+")");
                return curn > 3 ? curn : 3;
        }
        
    }
    /// <summary>
    /// Expands a type code into its index group; unknown codes give 0 to 7.
    /// </summary>
    private int[] getTypeList(int t)
    {
        if (t == 1)
        {

            return new int[] {0,1,2,3,4,5,6,7};
        }
        else if (t == 2)
        {
            return new int[] { 8 };
        }
        else if (t == 3)
        {
            return new int[] { 9, 10 };
        }
        else if (t == 8)
        {
            return new int[] { 11, 12 };
        }
        else if (t == 9)
        {
            return new int[] { 6, 7 };
        }

        return new int[] { 0, 1, 2, 3, 4, 5, 6, 7 };
        
    }

    /// <summary>
    /// Tests in order whether the index's text occurs inside each string and returns that string's
    /// code. 8 gives 2, 9 and 10 give 3, 11 and 12 give 8, and an index found nowhere, such as 13,
    /// gives 1.
    /// </summary>
    private int getIndexType(int index)
    {
        if ("0,1,2,3,4,5,6,7".IndexOf(index.ToString())>-1)
        {
            return 1;
        }
        else if ("8".IndexOf(index.ToString()) > -1)
        {
            return 2;
        }
        else if ("9,10".IndexOf(index.ToString()) > -1)
        {
            return 3;
        }
        else if ("11,12".IndexOf(index.ToString()) > -1)
        {
            return 8;
        }
        else if ("6,7".IndexOf(index.ToString()) > -1)
        {
            return 9;
        }

        return 1;
    }
}
