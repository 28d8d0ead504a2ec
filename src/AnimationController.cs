/*
 * Plays a fixed clip on this object's Animator when it wakes, chosen by the aniName value set in
 * the inspector. NONE and END map to no clip, so nothing is played.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    public enum AnimationName { NONE, PARASOL, RICE_0, RICE_1, TREE, BIRD, END }

    public AnimationName aniName;
    public Animator anim;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        string playAniName = GetAniName(aniName);

        // GetAniName returns null for any value without a case, which is how NONE and END leave
        // the Animator in its default state.
        if (playAniName != null)
        {
            anim.Play(playAniName);
        }
    }

    private string GetAniName(AnimationName type)
    {
        string aniName = null;
        switch (type)
        {
            case AnimationName.PARASOL:
                aniName = "AniParasol";
                break;
            case AnimationName.RICE_0:
                aniName = "AniRice_0";
                break;
            case AnimationName.RICE_1:
                aniName = "AniRice_1";
                break;
            case AnimationName.TREE:
                aniName = "AniTree";
                break;
            case AnimationName.BIRD:
                aniName = "Anibird";
                break;
            default:
                break;
        }

        return aniName;
    }

}
