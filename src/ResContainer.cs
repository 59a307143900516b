using UnityEngine;
using System.Collections;
/// <summary>
/// 容器类，管理预设资源
/// iCount 计数
/// list 容器
/// </summary>
class ResContainer
{
	/// <summary>
	/// Counts only clones made by GetNewObject, not entries passed to the constructor.
	/// </summary>
	private int iCount;
	public ArrayList list;

	/// <summary>
	/// list[0] must be the template prefab. It is never handed out or destroyed, and every loop
	/// starts at 1.
	/// </summary>
	public ResContainer(ArrayList arr)
	{
		list = arr;
	}
	/// <summary>
	/// 获取一个新的游戏对象
	/// </summary>
	/// <returns>The new object.</returns>
	public GameObject GetNewObject()
	{
		// Reuses the first inactive copy without activating it; a fresh clone takes the template's
		// active state.
		int i = GetDisabledIndex();
		if (i < 0)
		{
			GameObject go = (GameObject)Object.Instantiate((GameObject)list[0]);
			list.Add(go);
			i = list.Count - 1;
			iCount++;
		}

		return (GameObject)list[i];
	}
	/// <summary>
	/// 获取列表中指定下标的游戏对象
	/// </summary>
	/// <returns>The at.</returns>
	/// <param name="iIndex">I index.</param>
	public GameObject GetAt(int iIndex)
	{
		return (GameObject)list[iIndex];
	}
	/// <summary>
	/// 获取不活跃的游戏对象
	/// </summary>
	/// <returns>The disabled index.</returns>
	public int GetDisabledIndex()
	{
		// Stays -1 when no copy past the template is inactive.
		int i = -1;
		for (int j = 1; j < list.Count; j++)
		{
			if (!((GameObject)list[j]).activeSelf)
			{
				i = j;
				break;
			} 

		} 

		return i;
	}
	/// <summary>
	/// 清理 清空所有非活跃游戏对象
	/// </summary>
	public void Clear()
	{
		for (int i = 1; i < list.Count; i++)
		{
			if (!((GameObject)list[i]).activeSelf)
			{
				Object.Destroy((GameObject)list[i]);
				list.RemoveAt(i);
				iCount--;
				// Steps back after RemoveAt so the element shifted into slot i is still checked.
				i--;
			}
		}
	}
	/// <summary>
	/// 移除所有列表中的所有游戏对象
	/// </summary>
	public void RemoveAll()
	{
		for (int i = 1; i < list.Count; i++)
		{
			Object.Destroy((GameObject)list[i]);
			iCount--;
		}

		list.RemoveRange(1, list.Count - 1);
	}
	/// <summary>
	/// 获取列表中游戏对象个数
	/// </summary>
	/// <returns>The count.</returns>
	public int GetCount()
	{
		return iCount;
	}
	/// <summary>
	/// 设置列表中指定游戏对象是否活跃
	/// </summary>
	/// <param name="iIndex">Index.</param>
	/// <param name="bActive">True to activate, false to deactivate.</param>
	public void SetActive(int iIndex, bool bActive = false)
	{
		((GameObject)list[iIndex]).SetActive(bActive);
	}
	/// <summary>
	/// 将列表中的所有游戏对象设置为活跃或者不活跃
	/// </summary>
	/// <param name="bActive">True to activate, false to deactivate.</param>
	public void SetActiveAll(bool bActive = false)
	{
		for (int i = 1; i < list.Count; i++)
		{
			SetActive(i, bActive);
		}
	}
}
