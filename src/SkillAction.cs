/*
 * Shows the icon for a betting action. Go picks the skill and back sprites from two lookup tables
 * and plays the scale tween with only the skill sprite visible. When the tween finishes, the skill
 * sprite hides and the back sprite shows. Init fills the tables and must run before Go.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillAction : MonoBehaviour {

    public TweenScale ts;
    public UISprite skill;
    public UISprite back;

    Dictionary<BettingAction, string> skillSpriteNamesDic = new Dictionary<BettingAction, string>();
    Dictionary<BettingAction, string> backSpriteNamesDic = new Dictionary<BettingAction, string>();

    // Use this for initialization
    public void Init ()
    {
        // The Count check lets Init run again without Dictionary.Add throwing on duplicate keys.
        if(skillSpriteNamesDic.Count == 0)
        {
            skillSpriteNamesDic.Clear();
            skillSpriteNamesDic.Add(BettingAction.CALL, "call");
            skillSpriteNamesDic.Add(BettingAction.CHECK, "check");
            skillSpriteNamesDic.Add(BettingAction.DIE, "die");
            skillSpriteNamesDic.Add(BettingAction.DOUBLE, "ttadang");
            skillSpriteNamesDic.Add(BettingAction.HALF, "harp");
            skillSpriteNamesDic.Add(BettingAction.PING, "pping");
        }

        if(backSpriteNamesDic.Count == 0)
        {
            backSpriteNamesDic.Clear();
            backSpriteNamesDic.Add(BettingAction.CALL, "call_1");
            backSpriteNamesDic.Add(BettingAction.CHECK, "check_1");
            backSpriteNamesDic.Add(BettingAction.DIE, "die_1");
            backSpriteNamesDic.Add(BettingAction.DOUBLE, "ttadang_1");
            backSpriteNamesDic.Add(BettingAction.HALF, "harp_1");
            backSpriteNamesDic.Add(BettingAction.PING, "pping_1");
        }

        // Registering only when no finish handler exists keeps repeated Init calls from adding
        // Finished twice.
        if (ts.onFinished.Count == 0)
        {
            EventDelegate.Add(ts.onFinished, Finished);
        }

        // Init leaves both sprites hidden but the component itself active.
        SkillReset();
        gameObject.SetActive(true);
    }

    public void Go(BettingAction action)
    {
        // An action missing from a table leaves that sprite's previous name in place instead of
        // throwing.
        if (skillSpriteNamesDic.ContainsKey(action))
        {
            skill.spriteName = skillSpriteNamesDic[action];
        }

        if (backSpriteNamesDic.ContainsKey(action))
        {
            back.spriteName = backSpriteNamesDic[action];
        }

        ts.ResetToBeginning();
        ts.PlayForward();
        skill.gameObject.SetActive(true);
        back.gameObject.SetActive(false);
    }

    void Finished()
    {
        skill.gameObject.SetActive(false);
        back.gameObject.SetActive(true);
    }

    public void SkillReset()
    {
        skill.gameObject.SetActive(false);
        back.gameObject.SetActive(false);
    }
}
