// Stands in for NGUI's UISpriteAnimation. No atlas ships, so every animation has FrameCount frames,
// named namePrefix + 1 .. namePrefix + FrameCount; it plays once and stops on its last frame.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    const int FrameCount = 10;

    public string namePrefix { get; set; } = "";
    public int framesPerSecond { get; set; } = 30;
    public int frameIndex { get; set; }
    public bool isPlaying { get; private set; }

    float mDelta;

    /// <summary>
    /// NGUI lists the atlas sprites whose names start with namePrefix; here the frames are fixed.
    /// </summary>
    public void RebuildSpriteList()
    {
    }

    public void Play()
    {
        isPlaying = true;
    }

    public void Pause()
    {
        isPlaying = false;
    }

    /// <summary>
    /// Shows the first frame and sets the animation playing from it.
    /// </summary>
    public void ResetToBeginning()
    {
        isPlaying = true;
        frameIndex = 0;
        mDelta = 0f;
        ShowFrame();
    }

    void Update()
    {
        if (!isPlaying || framesPerSecond <= 0)
        {
            return;
        }
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (mDelta >= rate && isPlaying)
        {
            mDelta -= rate;
            if (frameIndex + 1 >= FrameCount)
            {
                isPlaying = false;
            }
            else
            {
                ++frameIndex;
                ShowFrame();
            }
        }
    }

    void ShowFrame()
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null)
        {
            sprite.spriteName = namePrefix + (frameIndex + 1);
        }
    }
}
