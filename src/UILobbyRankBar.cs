using UnityEngine;

/// <summary>
/// One line of the lobby rank list.
/// </summary>
public class UILobbyRankBar : MonoBehaviour
{
	public UILabel m_RankLabel;
	public UILabel m_NameLabel;
	public UILabel m_ScoreLabel;
	public UILabel m_CommentLabel;
	public GameObject m_FriendMark;

	/// <summary>
	/// rank counts from 0 and is shown from 1.
	/// </summary>
	public void Init(int rank, string name, int score, bool isFriend, string comment)
	{
		m_RankLabel.text = (rank + 1).ToString();
		m_NameLabel.text = name;
		m_ScoreLabel.text = NGUIHelper.ReturnNumberAddComma(score);
		m_CommentLabel.text = comment;
		m_FriendMark.SetActive(isFriend);
	}
}
