/*
 * Fills in one leaderboard row from a tagRankInfo. Awake caches the row's rank sprite and its name
 * and score labels from child objects. SetData picks the rank icon and writes the name and score
 * text.
 */
using UnityEngine;
using RPC_Protocol;

public class RankItem : MonoBehaviour
{
    UISprite m_cRank;
    UILabel m_cName;
    UILabel m_cScore;

    void Awake()
    {
        Transform trans = this.transform;

        Transform rank = trans.FindChild("spr_rank");
        m_cRank = rank ? rank.GetComponent<UISprite>() : null;

        Transform name = trans.FindChild("lab_name");
        m_cName = name ? name.GetComponent<UILabel>() : null;

        Transform score = trans.FindChild("lab_score");
        m_cScore = score ? score.GetComponent<UILabel>() : null;
    }

    public void SetData(tagRankInfo rd)
    {
        // iRankNum counts from zero, so ranks 0 to 2 use icon_1 to icon_3 and all lower ranks
        // share icon_touxiang.
        if (rd.iRankNum < 3)
            m_cRank.spriteName = "icon_" + (rd.iRankNum + 1).ToString();
        else
        {
            m_cRank.spriteName = "icon_touxiang";
        }
        // Resizes the sprite to the chosen icon's own size, since the icons may differ.
        m_cRank.MakePixelPerfect();

        m_cName.text = rd.strName;
        m_cScore.text = rd.iScore.ToString();
    }
}
