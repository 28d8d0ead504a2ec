/*
 * Shows the current game mode's ranking list as numbered labels, highlights the row matching the
 * local player's hand and springs the scroll panel toward it. Init must run first: it clones the
 * first child label until there is one label per entry, and MyGenealogy then indexes those labels
 * by list position. previousGenealogy keeps the last highlighted label so its normal color can be
 * restored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GenealogyView : MonoBehaviour {

	public UIGrid uiGrid;
	public SpringPanel springPanel;
	public UILabel previousGenealogy;
	public UILabel[] arrGenealogy;
	public List<GenealogyData> genealogyList;
	public int springIndex;

	public List<GameObject> instObjList = new List<GameObject>();

	public void Init()
	{
		UILabel templateLabel = GetComponentInChildren<UILabel>();
        if(cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
            genealogyList = Genealogy_Godori.listGenealogy;
        else
	        genealogyList = Genealogy.listGenealogy;
        // Only in the 3-card mode (NONE) are earlier clones destroyed, so calling Init again in another mode
        // adds another set of labels.
        if(cSingleton<GlobalManager>.instance.gameMode == GameMode.NONE)
		{
			foreach (GameObject instObj in instObjList)
			{
				DestroyImmediate(instObj);
			}
			instObjList.Clear();
		}

		for ( int i = 1; i < genealogyList.Count; i++ )
		{
			// The template label is itself the first row, so Count - 1 clones give one label per
			// entry.
			GameObject gObj = Instantiate(templateLabel.gameObject, templateLabel.transform.parent);
			instObjList.Add(gObj);
		}

		arrGenealogy = null;
		arrGenealogy = GetComponentsInChildren<UILabel>();

		// Label i shows entry i numbered from 1, so the number of child labels must not exceed
		// genealogyList.Count.
		for ( int i = 0; i < arrGenealogy.Length; i++ )
		{
			arrGenealogy[i].text = string.Format("{0}. {1}", i + 1, genealogyList[i].Value); 
			arrGenealogy[i].color = new Color(157.0f / 255.0f, 86.0f / 255.0f, 60.0f / 255.0f);
		}
		uiGrid.Reposition();
	}
	public void MyGenealogy()
	{
		springIndex = GetPriorityCalcIndex();

		if(springPanel && uiGrid)
		{
			if ( previousGenealogy )
			{
				previousGenealogy.color = new Color(157.0f / 255.0f, 86.0f / 255.0f, 60.0f / 255.0f);
			}

			arrGenealogy[springIndex].color = new Color(1.0f, 195.0f / 255.0f, 0.0f);
			previousGenealogy = arrGenealogy[springIndex];
			// Scrolls so the highlighted row sits two rows below the top, clamped at both ends:
			// with 80 entries, index 1 gives 0, index 10 gives 8 and index 78 gives 75.
			if ( springIndex <= 2 )
			{
				springIndex = 0;
			}
			else if ( springIndex >= genealogyList.Count - 3 )
			{
				springIndex = genealogyList.Count - 5;
			}
			else
			{
				springIndex -= 2;
			}

			springPanel.target.y = springIndex * uiGrid.cellHeight;
			springPanel.enabled = true;
		}
	}

    public void GenealogyViewReset()
    {
        if (previousGenealogy)
        {
            previousGenealogy.color = new Color(157.0f / 255.0f, 86.0f / 255.0f, 60.0f / 255.0f);
        }
        springIndex = 0;

        springPanel.target.y = springIndex * uiGrid.cellHeight;
        springPanel.enabled = true;
    }

	private int GetPriorityCalcIndex()
	{
		List<SutdaCard> cards = cSingleton<GlobalManager>.instance.playersCardsDic[cSingleton<GlobalManager>.instance.myPlayerPos];
		int score = 0;
		if (cSingleton<GlobalManager>.instance.gameMode == GameMode.GODORI)
		{
			score = Genealogy_Godori.GetValueGenealogy(cards);
		}
		else
		{
			// Outside Godori, two cards are scored directly, three cards take the higher of the
			// set score and the best pair score, and any other count leaves score at 0.
			if ( cards.Count == 2 )
			{
				score = Genealogy.GetValueGenealogy(cards[0], cards[1]);
			}
			else if ( cards.Count == 3 )
			{
				int setScore = Genealogy.GetValueThreeGenealogy(cards);
				int pairScore = Genealogy.GetHighScoreGenealogy(cards);

				score = setScore;

				if ( setScore < pairScore )
				{
					score = pairScore;
				}
			}
		}

		for ( int i = 0; i < genealogyList.Count; i++ )
		{
			if ( score == genealogyList[i].score )
			{
				// The first entry with a matching score wins; with no match the top row, index 0,
				// is returned.
				return i;
			}
		}

		return 0;
	}
}
