/*
 * Holds the compile-time constants shared by the GUI code: scene-object and UI anchor paths,
 * resource paths for UI screens, effects, an NPC and map pieces, and integer IDs for screens.
 * Because they are const, each value is inlined wherever it is used, so code that references a
 * changed value must be rebuilt.
 */
using UnityEngine;
public class GUI_DEFINE
{
	//路径
	public const string GUI_ANCHOR_ROOT			= "ROOT";
	public const string GUI_OBJECT_MAIN 		= "MAIN";
	public const string GUI_OBJECT_MAP 			= "MAP";
	/// <summary>
	/// Built from GUI_ANCHOR_ROOT, so this resolves to ROOT/GCamera and follows any rename of that
	/// root.
	/// </summary>
	public const string GUI_GAME_CAMERA 		= GUI_ANCHOR_ROOT + "/GCamera";
	public const string GUI_UI_ROOT				= "UI_ROOT";
	/// <summary>
	/// These camera and anchor paths repeat the UI_ROOT prefix as a literal rather than building on
	/// GUI_UI_ROOT, so changing GUI_UI_ROOT alone leaves them unchanged.
	/// </summary>
	public const string GUI_UI_CAMERA  			= "UI_ROOT/Camera";
	public const string GUI_ANCHOR_CENTER		= "UI_ROOT/ANCHOR_CENTER";
	public const string GUI_ANCHOR_TOP			= "UI_ROOT/ANCHOR_TOP";
	public const string GUI_ANCHOR_BOTTOM		= "UI_ROOT/ANCHOR_BOTTOM";
	public const string GUI_ANCHOR_LEFT			= "UI_ROOT/ANCHOR_LEFT";
	public const string GUI_ANCHOR_RIGHT		= "UI_ROOT/ANCHOR_RIGHT";
	public const string GUI_ANCHOR_TOP_RIGHT 	= "UI_ROOT/ANCHOR_TOP_RIGHT";
	public const string GUI_ANCHOR_TOP_LEFT  	= "UI_ROOT/ANCHOR_TOP_LEFT";
	public const string GUI_ANCHOR_BOTTOM_LEFT  = "UI_ROOT/ANCHOR_BOTTOM_LEFT";
	public const string GUI_ANCHOR_BOTTOM_RIGHT = "UI_ROOT/ANCHOR_BOTTOM_RIGHT";
	/// <summary>
	/// UI Root, with a space, is a separate string from GUI_UI_ROOT, and the two cannot stand in
	/// for each other.
	/// </summary>
	public const string UI_ROOT = "UI Root";
	/// <summary>
	/// Resource paths under UI/ name the screen assets. Most match their constant names, but some
	/// do not, such as UI/UI_CONTI_SELECT for the continue-select screen and UI/UI_GIFTBOX for the
	/// gift screen.
	/// </summary>
	public const string RES_UI_COIN = "UI/UI_COIN";
	public const string RES_UI_COINTEXT = "UI/UI_COIN_TEXT";
	public const string RES_UI_GAME = "UI/UI_GAME";
	public const string RES_UI_PAUSE = "UI/UI_PAUSE";
	public const string RES_UI_RELIVE = "UI/UI_RELIVE";
	public const string RES_UI_REWARD = "UI/UI_REWARD";
	public const string RES_UI_HERO_SELECT = "UI/UI_HERO_SELECT";
	public const string RES_UI_HERO_CONTINUE_SELECT = "UI/UI_CONTI_SELECT";
	public const string RES_UI_SHOP = "UI/UI_SHOP";
	public const string RES_UI_MENU = "UI/UI_MENU";
	public const string RES_UI_LOGIN = "UI/UI_LOGIN";
	public const string RES_UI_MAIN = "UI/UI_MAIN";
	public const string RES_UI_ACHIEVE = "UI/UI_ACHIEVE";
	public const string RES_UI_MAIL = "UI/UI_MAIL";
	public const string RES_UI_RANK = "UI/UI_RANK";
	public const string RES_UI_TOP = "UI/UI_TOP";
	public const string RES_UI_MAP = "UI/UI_MAP";
	public const string RES_UI_TASK = "UI/UI_TASK";
	public const string RES_UI_PROPERTY = "UI/UI_PROPERTY";
	public const string RES_UI_GIFT = "UI/UI_GIFTBOX";
	public const string GFX_EFF_FIRE = "EFF/Fire";
	public const string GFX_NPC_Dragon = "NPC/C_wugui_fei";
	public const string RES_UI_READY = "UI/UI_READY";
	public const string RES_UI_HIGHSCORE = "UI/UI_HIGHSCORE";
	public const string RES_UI_SETNAME = "UI/UI_SETNAME";
	public const string RES_UI_CHALLENGEREWARD = "UI/UI_CHALLENGEREWARD";

	/// <summary>
	/// Straight and turn pieces come in a normal set and a Narrow set, and the narrow set adds
	/// separate begin and end pieces.
	/// </summary>
	public const string MAP_STRAIGHT 			= "Map/C_map3_1";
	public const string MAP_TURNRIGHT 			= "Map/C_map3_2_2";
	public const string MAP_TURNLEFT 			= "Map/C_map3_2";

	public const string MAP_STRAIGHT_Narrow 	= "Map/C_map3_6";
	public const string MAP_STRAIGHT_NarrowBegion = "Map/C_map3_5";
	public const string MAP_STRAIGHT_NarrowEnd 	= "Map/C_map3_4";
	public const string MAP_TURNRIGHT_Narrow 	= "Map/C_map3_8";
	public const string MAP_TURNLEFT_Narrow 	= "Map/C_map3_7";
	
	public const string SCENE_EFFECT_OBJECT		= "Effect";
	
	//------------------------------------------------------
	// UI
	//------------------------------------------------------
	
	public const int GUIID_TITTLE = 100;
	/// <summary>
	/// Screen IDs run from 100 (GUIID_TITTLE) to 124 in steps of one with no repeats, so a new
	/// screen would take 125.
	/// </summary>
	public const int GUIID_MAIN = 101;
	public const int GUIID_WORLD = 102;
	public const int GUIID_GAME = 103;
	public const int GUIID_PAUSE = 104;
	public const int GUIID_RELIVE = 105;
	public const int GUIID_REWARD = 106;
	public const int GUIID_HERO_SELECT = 107;
	public const int GUIID_SHOP = 108;
	public const int GUIID_MENU = 109;
	public const int GUIID_LOGIN = 110;
	public const int GUIID_TOP = 111;
	public const int GUIID_RANK = 112;
	public const int GUIID_ACHIEVE = 113;
	public const int GUIID_MAIL = 114;
	public const int GUIID_MAP = 115;
	public const int GUIID_TASK = 116;
	public const int GUIID_PROPERTY = 117;
	public const int GUIID_GUIGIFT = 118;
	public const int GUIID_GUICONTINUERUN = 119;
	public const int GUIID_READY = 120;
	public const int GUIID_HIGHSCORE = 121;
	public const int GUIID_SETNAME = 122;
	public const int GUIID_ROLE = 123;
	public const int GUIID_CHALLENGEREWARD = 124;
}
