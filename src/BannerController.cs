/*
 * Rotates a list of banner instances with a looping slide tween. Add instantiates the banner
 * prefab under topTrans and records it. Init resets the grid and shows the first banner; with two
 * or more, it parks the next one under downTrans and starts CoRotation. Each step of the coroutine
 * hides the current banner, moves the next into the top slot, advances currnetIndex and stages the
 * one after it below, wrapping through NextIndex. ClearBanner stops the rotation and destroys
 * every instance; the in-game Init adds no banners itself, so Add must come first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BannerController : MonoBehaviour
{    
    public UIGrid grid;
    public TweenPosition tp;

    /// <summary>
    /// List order is the rotation order.
    /// </summary>
    public List<GameObject> bannerList = new List<GameObject>();
    /// <summary>
    /// Index of the banner in the top slot. NextIndex wraps it back to 0 once it reaches the list
    /// count.
    /// </summary>
    public int currnetIndex;
    public GameObject bannerPrefab;
    public Transform topTrans;
    public Transform downTrans;
    public Vector3 startGridPos = Vector3.zero;
    /// <summary>
    /// Grid position taken in Init and restored at the end of every rotation step, so each slide
    /// starts from the same place.
    /// </summary>
    public Vector3 saveStartPosition = Vector3.zero;

    /// <summary>
    /// The handle lets Init and ClearBanner stop a running rotation; two loops at once would both
    /// advance currnetIndex.
    /// </summary>
    public Coroutine corutine;

    private void Awake()
    {
        // Taken once in Awake, so every Init resets the grid to its original position rather than
        // one left partway through a tween.
        startGridPos = grid.transform.localPosition;
    }

    public void Add(LobbyManager lobbyManager, EventInfo info)
    {
        var obj = Instantiate(bannerPrefab, topTrans);
        obj.GetComponent<Banner>().Init(lobbyManager, info);
        bannerList.Add(obj);
    }

    public void Add(LobbyManager lobbyManager, string pngName)
    {
        var obj = Instantiate(bannerPrefab, topTrans);
        obj.GetComponent<Banner>().Init(lobbyManager, pngName);
        bannerList.Add(obj);
    }

    public void Add(InGameManager inGameManager, KeyValuePair<GameEventKind, int> info)
    {
        var obj = Instantiate(bannerPrefab, topTrans);
        obj.GetComponent<Banner>().Init(inGameManager, info);

        // In-game banners get their collider and button disabled, if present, so they cannot be
        // pressed.
        BoxCollider2D boxCol = obj.GetComponent<BoxCollider2D>();
        UIButton btn = obj.GetComponent<UIButton>();
        if(boxCol != null)
        {
            boxCol.enabled = false;
        }
        if(btn != null)
        {
            btn.enabled = false;
        }
        bannerList.Add(obj);
    }

    public void Add(InGameManager inGameManager, string pngName)
    {
        var obj = Instantiate(bannerPrefab, topTrans);
        obj.GetComponent<Banner>().Init(inGameManager, pngName);
        bannerList.Add(obj);
    }
 
    public void Init(LobbyManager lobbyManager)
    {
        // Stopping the rotation first keeps a running loop from moving banners while they are
        // being rearranged.
        if (corutine != null)
        {
            StopCoroutine(corutine);
            corutine = null;
        }

        grid.transform.localPosition = startGridPos;
        // The lobby Init appends these two named banners after any event banners added before it,
        // so they come last in the rotation.
        Add(lobbyManager, "써틴훌라");
        Add(lobbyManager, "세븐훌라");


        tp.enabled = false;
        // Every banner is hidden first; only the first and, with two or more, the second are shown
        // again below.
        foreach(var banner in bannerList)
        {
            banner.SetActive(false);
        }

        saveStartPosition = grid.transform.localPosition;
        grid.Reposition();
        currnetIndex = 0;
        
        if (bannerList.Count > 0)
        {
            
            bannerList[currnetIndex].SetActive(true);   //첫 배너는 보이게끔.
        }

        if (bannerList.Count > 1)
        {
            // The second banner sits at the origin of downTrans, ready for the tween to slide it
            // into view.
            bannerList[NextIndex()].transform.parent = downTrans;
            bannerList[NextIndex()].transform.localPosition = Vector3.zero;
            bannerList[NextIndex()].SetActive(true);
            if (corutine != null)
            {
                StopCoroutine(corutine);
                corutine = null;
            }
            corutine = StartCoroutine(CoRotation());
        }
    }

    public void Init(InGameManager inGameManager)
    {
        if (corutine != null)
        {
            StopCoroutine(corutine);
            corutine = null;
        }
            
        grid.transform.localPosition = startGridPos;

        tp.enabled = false;
        foreach (var banner in bannerList)
        {
            banner.SetActive(false);
        }

        saveStartPosition = grid.transform.localPosition;
        grid.Reposition();
        currnetIndex = 0;

        if (bannerList.Count > 0)
        {

            bannerList[currnetIndex].SetActive(true);   //첫 배너는 보이게끔.
        }

        if (bannerList.Count > 1)
        {
            bannerList[NextIndex()].transform.parent = downTrans;
            bannerList[NextIndex()].transform.localPosition = Vector3.zero;
            bannerList[NextIndex()].SetActive(true);
            if (corutine != null)
            {
                StopCoroutine(corutine);
                corutine = null;
            }
            corutine = StartCoroutine(CoRotation());
        }
    }

    /// <summary>
    /// Trace with 3 banners at index 0: hide 0, move 1 to the top, index becomes 1, show 2 below.
    /// Next step: hide 1, move 2 up, index 2, and NextIndex gives 0 for below. Next: hide 2, move 0
    /// up, index becomes 3, and NextIndex resets it to 0 and stages 1.
    /// </summary>
    IEnumerator CoRotation()
    {
        while (true)
        {
            // The tween restarts at each step. After the swap, the grid snaps back to
            // saveStartPosition so the next slide starts from the same place.
            tp.ResetToBeginning();
            tp.PlayForward();
            // WaitForSeconds uses scaled time, so the three-second interval stretches or pauses
            // with Time.timeScale.
            yield return new WaitForSeconds(3f);
            bannerList[currnetIndex].SetActive(false);
            bannerList[NextIndex()].transform.parent = topTrans;
            bannerList[NextIndex()].transform.localPosition = Vector3.zero;
            currnetIndex++;
            bannerList[NextIndex()].SetActive(true);
            bannerList[NextIndex()].transform.parent = downTrans;
            bannerList[NextIndex()].transform.localPosition = Vector3.zero;
            grid.transform.localPosition = saveStartPosition;
        }
    }


    public void ClearBanner()
    {
        if (corutine != null)
        {
            StopCoroutine(corutine);
            corutine = null;
        }

        // DestroyImmediate removes the objects at once, so an Add or Init right after sees none of
        // them.
        for(int i =0; i < bannerList.Count; i++)
        {
            DestroyImmediate(bannerList[i]);
        }
        bannerList.Clear();
    }

    /// <summary>
    /// Besides returning the next index, this also resets currnetIndex to 0 once an increment has
    /// moved it past the end. CoRotation relies on that reset to wrap.
    /// </summary>
    private int NextIndex()
    {
        if (currnetIndex >= bannerList.Count)
            currnetIndex = 0;

        if (currnetIndex + 1 >= bannerList.Count)
            return 0;

        return currnetIndex + 1;
    }
}
