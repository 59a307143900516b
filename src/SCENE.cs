/// <summary>
/// 场景ID（SceneBase）。场景按名字加载，还没有用到具体的值。
/// </summary>
public enum SCENE
{
}
