/*
 * Triggers obstacles and collects coins as the player draws near. Other scripts register objects
 * through the Add methods, which put each object into a list for its kind. Update compares each
 * listed object's distance to the player, and an object in range fires its attack, animation or
 * movement once and is then dropped from its list. Obstacle checks run every fifth frame, while
 * coin spinning and pickup run every frame. Collected coins are not destroyed but moved 100 units
 * down and reported to the player through SendMessage. ControllGameState pauses all of this, and
 * ControllAbsorbCoin switches coins to magnet pickup.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnStaticObstacleControll : MonoBehaviour {
    /// <summary>
    /// Each list holds objects still waiting for their trigger, so each object fires only once.
    /// </summary>
    private List<GameObject> m_TreeList;
    private List<GameObject> m_BulletList;
    private List<GameObject> m_RockList;
    private List<GameObject> m_RockMonster;
    private List<GameObject> m_RockDown;
    private List<GameObject> m_ThornList;
    private List<GameObject> m_ShiRenHua;
    private List<GameObject> m_CoinList;
    /// <summary>
    /// When true, coins within 120 units fly toward the player through addIconList instead of being
    /// collected at 17 units.
    /// </summary>
    private bool m_CiTieModle;
    private Transform m_PlayerTrans;
    private bool m_PauseGame;
    private CACTORManager m_CactorMang;
    /// <summary>
    /// Parallel to addIconList: entry i is the Time.time when addIconList[i] started flying.
    /// </summary>
    private List<float> addIconTime = new List<float>();
    private List<GameObject> addIconList = new List<GameObject>();
    private Vector3 v3CurrencyLerpPosition = Vector3.zero;
    private GameObject m_SpecialCoin;
    private Transform m_SpecialTrans;
    /// <summary>
    /// Added to a collected coin's position to move it 100 units down, out of play.
    /// </summary>
    private Vector3 m_CoinEndPos = new Vector3(0,-100f,0);
    /// <summary>
    /// Flying coins aim 10 units above the player.
    /// </summary>
    private Vector3 m_CoinHighPos = new Vector3(0,10f,0);
    /// <summary>
    /// Per-frame rotation of each coin, in degrees about the Y axis.
    /// </summary>
    private Vector3 speed = Vector3.up*2;
    Vector3 coinScal = new Vector3(0.7f,0.7f,0.7f);
    /// <summary>
    /// Lists are created here so the Add methods work as soon as the component exists.
    /// </summary>
    void Awake() {
        m_TreeList = new List<GameObject>();
        m_BulletList = new List<GameObject>();
        m_RockList = new List<GameObject>();
        m_ShiRenHua = new List<GameObject>();
        m_CoinList = new List<GameObject>();
        m_RockMonster = new List<GameObject>();
        m_RockDown = new List<GameObject>();
        m_ThornList = new List<GameObject>();
    }
	void Start () {
        InitPlayerTrans();
        // UI setup waits 1.5 s, and InitUi retries every 2.5 s until the center anchor exists.
        Invoke("InitUi", 1.5f);
	}


    void InitUi(){
        if(null == m_SpecialCoin){
            m_SpecialCoin = Resources.Load("UI/Game_UIAddCoin") as GameObject;
        }
        // m_SpecialTrans stays null until the anchor is found, and AddSpecialCoin parents its UI
        // element to it.
        if(null != GameObject.Find("UI Root/Anchor_Center")){
            m_SpecialTrans = GameObject.Find("UI Root/Anchor_Center").transform;
        }else{
            Invoke("InitUi", 2.5f);
        }
    }
    public void InitPlayerTrans(){
        // Needs an object named "Player" carrying CACTORManager, and turns on magnet mode if
        // either of its timers is already set.
        m_CactorMang = GameObject.Find("Player").GetComponent<CACTORManager>();
        if(m_CactorMang.ciTieTimer != null || m_CactorMang.sprintTim != null){
            ControllAbsorbCoin(true);
        }
        m_PlayerTrans = m_CactorMang.transform;
    }
    public void ControllGameState(bool isPause){
        m_PauseGame = isPause;
    }
    public void ControllAbsorbCoin(bool isCiTeiModle){
        m_CiTieModle = isCiTeiModle;
    }
	void Update () {
        // Nothing moves until InitPlayerTrans has found the player, nor while paused.
        if (m_PauseGame || null == m_PlayerTrans) {
            return ;
        }
        // Obstacle checks run on frames 5, 10, 15 and so on, while coins update every frame for
        // smooth motion.
        if (Time.frameCount % 5 == 0) {
            TreeDropDown();
            BulletFlyForward();
            RockDropDown();
            ShiRenHuaAttack();
            RockMonsterAttack();
            RockTurnDownAttack();
            ThornAttack();
        }
        CoinTurnAround();
        GetCoinTween();
    }

    public void AddTreeList(GameObject itemObj) {
        m_TreeList.Add(itemObj);
        // The tree animation is stopped on registration so that it plays only when TreeDropDown
        // triggers it.
        Animation anim = itemObj.transform.FindChild("tree").GetComponent<Animation>();
        anim.Stop();
    }

    public void AddRockMonster(GameObject itemObj) {
        // The rock monster is raised to y = 300, with its collider 25 units above its origin,
        // before RockMonsterControll.StartMove takes over.
        itemObj.transform.localPosition = new Vector3(itemObj.transform.localPosition.x,300f,itemObj.transform.localPosition.z);
        itemObj.transform.FindChild("Collider").transform.localPosition = new Vector3(0,25f,0);
        m_RockMonster.Add(itemObj);
    }

    public void AddRockTurnDown(GameObject itemObj) {
        m_RockDown.Add(itemObj);
    }

    public void AddThornList(GameObject itemObj) {
        m_ThornList.Add(itemObj);
    }
    public void AddBulletList(GameObject itemObj) {
        m_BulletList.Add(itemObj);
    }
    public void AddRockList(GameObject itemObj) {
        m_RockList.Add(itemObj);
    }

    public void AddCoinList(GameObject itemObj) {
        m_CoinList.Add(itemObj);
    }

    public void AddShiRenHuaList(GameObject itemObj) {
        m_ShiRenHua.Add(itemObj);
    }
    void CoinTurnAround() {
        for (int i = 0; i < m_CoinList.Count; i++) {
            m_CoinList[i].transform.Rotate(speed);
            // In magnet mode the coin is handed to GetCoinTween, and for task ids 3, 13 and 23
            // each coin also adds one to a challenge statistic.
            if(m_CiTieModle){
                if (Vector3.Distance(m_CoinList[i].transform.position,m_PlayerTrans.position) <= 120f) {
                    addIconList.Add(m_CoinList[i]);
                    addIconTime.Add(Time.time);
                    m_CoinList.Remove(m_CoinList[i]);
                    if(GameSetting.s_TaskChallengeRecord.TaskID == 3 ||
                        GameSetting.s_TaskChallengeRecord.TaskID == 13 ||
                        GameSetting.s_TaskChallengeRecord.TaskID == 23){
                            m_CactorMang.mainApp.UpdateChallengeData(1,(int)Game.GeneralTD.CHALLENGE_STATISTICS.ENTIRE_NUM);
                        }
                }
            }else{
                // Without magnet mode a coin counts as collected only within 17 units.
                if (Vector3.Distance(m_CoinList[i].transform.position,m_PlayerTrans.position) <= 17f) {
                    m_CoinList[i].transform.position += m_CoinEndPos;
                    ControlSpecialCoin(m_CoinList[i].transform.name);
                    m_CoinList.Remove(m_CoinList[i]);
                    m_CactorMang.CMD_SHOW_LIGHT();
                }
            }
        }
    }
    /// <summary>
    /// Maps the coin's name to an amount: Coin_2 gives 5, Coin_3 a random 5 to 10 (the int upper
    /// bound is exclusive), Coin_4 gives 10, Coin_5 and Coin_6 give 20, and any other name 1.
    /// Amounts other than 1 spawn the add-coin UI and send CcollectSpecialCoin, while 1 sends
    /// CcollectedPowerup.
    /// </summary>
    void ControlSpecialCoin(string coinName) {
        int addCount = 1;
        if(coinName.Equals("Coin_2")){
            addCount = 5;
        }else if(coinName.Equals("Coin_3")){
            addCount = Random.Range(5,11);
        }else if(coinName.Equals("Coin_4")){
            addCount = 10;
        }else if(coinName.Equals("Coin_5")||coinName.Equals("Coin_6")){
            addCount = 20;
        }
        if(addCount != 1){
            AddSpecialCoin(addCount);
            m_PlayerTrans.SendMessage("CcollectSpecialCoin",addCount,SendMessageOptions.DontRequireReceiver);
        }else{
            m_PlayerTrans.SendMessage("CcollectedPowerup",1,SendMessageOptions.DontRequireReceiver);
        }
    }
    void AddSpecialCoin(int addCount) {
        if(null == m_SpecialCoin){
            m_SpecialCoin = Resources.Load("UI/Game_UIAddCoin") as GameObject;
        }
        GameObject itemObj = Object.Instantiate(m_SpecialCoin) as GameObject;
        // The UI element sits under the center anchor at half scale, 30 units to the right, and
        // AddCoinControll.Init receives the amount and the player.
        itemObj.transform.parent = m_SpecialTrans;
        itemObj.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
        itemObj.transform.localPosition = new Vector3(30,0,0);
        itemObj.GetComponent<AddCoinControll>().Init(addCount, m_PlayerTrans.gameObject);
    }
    /// <summary>
    /// Each frame moves a flying coin part of the way toward its target, with t = elapsed / 0.8.
    /// For example, after 0.1 s it covers 12.5% of the remaining distance. After more than 0.2 s it
    /// is collected just like a normal pickup.
    /// </summary>
    void GetCoinTween() {
        for (int i = 0; i < addIconList.Count; i++) {
            // Recomputed every frame so the target follows the moving player.
            v3CurrencyLerpPosition = m_PlayerTrans.position + m_CoinHighPos;
            addIconList[i].transform.position = Vector3.Lerp(addIconList[i].transform.position, v3CurrencyLerpPosition, (Time.time-addIconTime[i])/0.8f);
            addIconList[i].transform.localScale = coinScal;
            if (Time.time - addIconTime[i] > 0.2) {
                addIconList[i].transform.position += m_CoinEndPos;
                addIconList[i].transform.localScale = Vector3.one;
                ControlSpecialCoin(addIconList[i].transform.name);
                addIconList.Remove(addIconList[i]);
                addIconTime.Remove(addIconTime[i]);
                m_CactorMang.CMD_SHOW_LIGHT();
            }
        }
    }

    /// <summary>
    /// Bullets within 800 units are launched once along the snapped direction toward the player.
    /// </summary>
    void BulletFlyForward() {
        for (int i = 0; i < m_BulletList.Count; i++) {
            if (Vector3.Distance(m_BulletList[i].transform.position,m_PlayerTrans.position) < 800) {
                m_BulletList[i].GetComponent<NpcBallControll>().StartMove(GetMoveDirection(m_PlayerTrans.position, m_BulletList[i].transform.position));
                m_BulletList.Remove(m_BulletList[i]);
            }
        }
    }

    /// <summary>
    /// Returns the flat XZ direction from target to player, zeroing any component whose absolute
    /// value is below 0.9. Straight ahead (0, 1) gives (0, 0, 1), a diagonal (0.707, 0.707) gives
    /// (0, 0, 0), and (0.95, 0.31) gives (0.95, 0, 0), which is not renormalized.
    /// </summary>
    Vector3 GetMoveDirection(Vector3 playerPos,Vector3 targetPos) {
        Vector3 dirctionWorld = playerPos - targetPos;
        Vector2 dirctionXZ = new Vector2(dirctionWorld.x,dirctionWorld.z).normalized;
        if (Mathf.Abs(dirctionXZ.x) < 0.9f) {
            dirctionXZ.x = 0;
        }
        if (Mathf.Abs(dirctionXZ.y) < 0.9f) {
            dirctionXZ.y = 0;
        }
        return new Vector3(dirctionXZ.x,0,dirctionXZ.y);
    }
    /// <summary>
    /// Rocks within 800 units play their ball animation and are moved by iTween down to y = 0 over
    /// 2 s with easeInQuart.
    /// </summary>
    void RockDropDown() {
        for (int i = 0; i < m_RockList.Count; i++) {
            if (Vector3.Distance(m_RockList[i].transform.position,m_PlayerTrans.position) < 800) {
                m_RockList[i].GetComponent<NpcBallControll>().PlayBallAnim(GetMoveDirection(m_PlayerTrans.position, m_RockList[i].transform.position));
                iTween.MoveTo(m_RockList[i].gameObject,iTween.Hash("position",new Vector3(m_RockList[i].transform.position.x, 0,m_RockList[i].transform.position.z),"time", 2f,
                                                                  "easetype",iTween.EaseType.easeInQuart));
                m_RockList.Remove(m_RockList[i]);
            }
        }
    }

    /// <summary>
    /// Rocks within 450 units play their shitou_D child animation.
    /// </summary>
    void RockTurnDownAttack() {
        for (int i = 0; i < m_RockDown.Count; i++) {
            if (Vector3.Distance(m_RockDown[i].transform.position,m_PlayerTrans.position) < 450) {
                m_RockDown[i].transform.FindChild("shitou_D").GetComponent<Animation>().Play();
                m_RockDown.Remove(m_RockDown[i]);
            }
        }
    }

    /// <summary>
    /// Thorns within 450 units raise their collider to 13 units above their origin.
    /// </summary>
    void ThornAttack() {
        for (int i = 0; i < m_ThornList.Count; i++) {
            if (Vector3.Distance(m_ThornList[i].transform.position,m_PlayerTrans.position) < 450) {
                m_ThornList[i].transform.FindChild("Collider").localPosition = new Vector3(0,13f,0);
                m_ThornList.Remove(m_ThornList[i]);
            }
        }
    }

    /// <summary>
    /// Rock monsters within 800 units start moving with the player's manager.
    /// </summary>
    void RockMonsterAttack() {
        for (int i = 0; i < m_RockMonster.Count; i++) {
            if (Vector3.Distance(m_RockMonster[i].transform.position,m_PlayerTrans.position) < 800) {
                m_RockMonster[i].GetComponent<RockMonsterControll>().StartMove(m_CactorMang);
                m_RockMonster.Remove(m_RockMonster[i]);
            }
        }
    }

    /// <summary>
    /// These objects play their atk_1 animation when the player is within 180 units.
    /// </summary>
    void ShiRenHuaAttack() {
        for (int i = 0; i < m_ShiRenHua.Count; i++) {
            if (Vector3.Distance(m_ShiRenHua[i].transform.position,m_PlayerTrans.position) < 180) {
                m_ShiRenHua[i].transform.FindChild("atk_1").GetComponent<Animation>().Play();
                m_ShiRenHua.Remove(m_ShiRenHua[i]);
            }
        }
    }

    /// <summary>
    /// Trees within 380 units play the animation that was stopped when they were registered.
    /// </summary>
    void TreeDropDown() {
        for (int i = 0; i < m_TreeList.Count; i++) {
            if (Vector3.Distance(m_TreeList[i].transform.position,m_PlayerTrans.position) < 380) {
                Animation anim = m_TreeList[i].transform.FindChild("tree").GetComponent<Animation>();
                anim.Play();
                m_TreeList.Remove(m_TreeList[i]);
            }
        }
    }
}
