/*
 * Shows one hand-ranking badge: Go scores the card list with the Genealogy rules, stacks its three
 * widgets above a given depth and restarts the scale tween.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectGenealogy : MonoBehaviour
{
    public UISprite sprite;
    public UILabel label;
    public TweenScale ts;
    public UISprite bg;

    public void Go(List<SutdaCard> cardlist, int depth)
    {
        int valueScore = Genealogy.GetValueThreeGenealogy(cardlist);
        int resultScore = Genealogy.GetHighScoreGenealogy(cardlist);

        // The larger of the three-card value score and the high score is used.
        if (resultScore < valueScore)
            resultScore = valueScore;

        this.sprite.gameObject.SetActive(false);
        this.label.gameObject.SetActive(false);
        this.bg.gameObject.SetActive(false);

        // Depth 10 gives bg 11, label 12 and sprite 13, so the sprite draws on top.
        depth++;
        this.bg.depth = depth++;
        this.label.depth = depth++;
        this.sprite.depth = depth++;

        // Scores at or above the 장땡 entry show only the sprite; at or above 세륙, the sprite on bg;
        // lower scores show the entry's name as text on bg. Each score needs a list entry with
        // exactly that score.
        if (resultScore >= Genealogy.listGenealogy.Find(x => x.name == "장땡").score)
        {
            this.sprite.spriteName = Genealogy.listGenealogy.Find(x => x.score == resultScore).spriteName;
            this.sprite.MakePixelPerfect();
            this.sprite.gameObject.SetActive(true);
        }
        else if (resultScore >= Genealogy.listGenealogy.Find(x => x.name == "세륙").score)
        {
            this.sprite.spriteName = Genealogy.listGenealogy.Find(x => x.score == resultScore).spriteName;
            this.sprite.MakePixelPerfect();
            this.sprite.gameObject.SetActive(true);

            this.bg.gameObject.SetActive(true);
        }
        else
        {
            if (resultScore == Genealogy.listGenealogy.Find(x => x.name == "망통").score)
                this.label.text = "망통";
            else
                this.label.text = Genealogy.listGenealogy.Find(x => x.score == resultScore).name;

            this.label.gameObject.SetActive(true);

            this.bg.gameObject.SetActive(true);
        }
        ts.PlayForward();
        ts.ResetToBeginning();
    }
}
