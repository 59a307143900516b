using UnityEngine;
/// <summary>
/// 补间动画基类
/// </summary>
public class CTweenItem
{
	/// <summary>
	/// 完成时调用的委托
	/// </summary>
	public delegate void FINISH_FUNC();
	/// <summary>
	/// Data only: nothing here checks its values, such as a positive m_fDuration or a set m_cGo.
	/// </summary>
	public TWEEN_TYPE m_eType;		//补间动画类型
	public TWEEN_LINE_TYPE m_eLineType;	//补间线性运算类型
	public GameObject m_cGo;		//补间动画的目标对象
	public float m_fDelay;			//动画开始的延时
	public float m_fDuration;		//动画持续时间
	public float m_fStartTime;		//动画开始时间
	public float m_fStartAlpha;		//动画开始时的透明度
	public float m_fEndAlpha;	    //动画结束时的透明度
	public Vector3 m_vecStartPos;	//动画的初始坐标
	public Vector3 m_vecEndPos;		//动画的结束坐标
	public object[] m_vecArgs = null;	//其他参数，具体参数类型根据补间运动类型而定
	public FINISH_FUNC m_delFinish;		//动画结束时调用的委托
}
