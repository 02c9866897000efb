/*
 * Clears the scroll list, then adds one row per loaded score, each a copy of m_listItem showing
 * rank, user name and display text. Load is a coroutine, but all its work runs in the first step
 * before yield break.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Fills the scroll list with a leaderboard's scores, one m_listItem row (a SpriteText) per score.
/// </summary>
public class ListHighScores : MonoBehaviour
{
	public GameObject m_listItem;
	
	public IEnumerator Load(int a_leaderboard)
	{
		UIScrollList list = GetComponent<UIScrollList>();
		list.ClearList(true);
		
		List<OpenFeintController.Score> scores = OpenFeintController.GetLeaderboardScores(a_leaderboard);
		for(int i = 0; i < scores.Count; i++)
		{
			OpenFeintController.Score score = scores[i];
			// A score that failed to load gets no row, and the other rows keep their own ranks, so
			// the numbering can skip.
			if(!score.m_isSuccessfullyLoaded)
			{
				continue;
			}
			
			GameObject item = Instantiate(m_listItem, m_listItem.transform.position, m_listItem.transform.rotation) as GameObject;
			item.GetComponent<SpriteText>().Text = score.m_rank + ". " + score.m_userName + "  " + score.m_displayText;
			list.AddItem(item);
		}
		
		yield break;
	}
}
