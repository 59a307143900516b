/*
 * Maps integer IDs to GameObjects; adding under an existing ID replaces the entry, and ClearAll
 * and RemoveAll both drop every entry without destroying any object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 预设资源仓库，按ID保存
/// </summary>
public class ResStore
{
    private Dictionary<int, GameObject> m_dicRes = new Dictionary<int, GameObject>();

    /// <summary>
    /// 同一ID再次添加时覆盖原来的资源
    /// </summary>
    public void AddRes(int id, GameObject res)
    {
        m_dicRes[id] = res;
    }

    public void ClearAll()
    {
        m_dicRes.Clear();
    }

    public void RemoveAll()
    {
        ClearAll();
    }
}
