/*
 * Same animated progress bar with threshold tunes as the multi-bar version, but Update does
 * nothing unless the static SingleProgressBarActive flag is set. cur_Score steps 0.3 per frame
 * toward display_Score, the fill becomes cur_Score / max_Score, and tunes s1 to s5 are requested
 * as the score enters narrow windows.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleProgressBarRun : MonoBehaviour
{
    public static SingleProgressBarRun instance = null;

    public float min_Score;
    public float max_Score = 100f;
    public float cur_Score;
    public float display_Score;

    public Image ProgressBarObject;

    UIPage selectedpage;

    /// <summary>
    /// Shared by every instance, so a single assignment pauses or resumes them all.
    /// </summary>
    public static bool SingleProgressBarActive;

    // Use this for initialization
    void Start()
    {
        instance = this;
        
        cur_Score = min_Score;
    }

    // Update is called once per frame
    void Update()
    {
        if (SingleProgressBarActive)
        {
            // Only climbs; lowering display_Score never empties the bar.
            if (cur_Score < display_Score)
            {
                cur_Score += 0.3f;
                // With max_Score 100 and cur_Score 25, the fill is 0.25.
                float progressvalue = cur_Score / max_Score;
                setProgressBar(progressvalue);
            }

            // Each window is as wide as one step, so a rising score enters it about once; if the
            // score stops inside, the tune is requested every frame.
            if (cur_Score > 7 && cur_Score < 7.3f)
            {
                AudioSystem.PlayTune = "s1";
            }

            if (cur_Score > 28 && cur_Score < 28.3f)
            {
                AudioSystem.PlayTune = "s2";
            }
            if (cur_Score > 50 && cur_Score < 50.3f)
            {
                AudioSystem.PlayTune = "s3";
            }
            if (cur_Score > 74 && cur_Score < 74.3f)
            {
                AudioSystem.PlayTune = "s4";
            }
            // This window sits just below 100, so it needs a target of at least about 99.6.
            if (cur_Score > 99.6f && cur_Score < 99.9f)
            {
                AudioSystem.PlayTune = "s5";
            }
        }
    }

    public void setProgressBar(float Score)
    {
        ProgressBarObject.fillAmount = Score;
    }
}
