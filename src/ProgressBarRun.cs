/*
 * Animates a fill-image progress bar: each frame cur_Score climbs 0.3 toward display_Score, the
 * fill becomes cur_Score / max_Score, and tunes s1 to s5 are requested as set points are passed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ProgressBarRun : MonoBehaviour
{

    /// <summary>
    /// Assigned in Start, so it holds the most recently started instance.
    /// </summary>
    public static ProgressBarRun instance;
    
    public float min_Score;
    public float max_Score = 100f;
    public float cur_Score;
    public float display_Score;

    public Image ProgressBarObject;

    // Use this for initialization
    void Start()
    {
        instance = this;
        cur_Score = min_Score;
    }

    // Update is called once per frame
    void Update()
    {
        // Only rises, and may overshoot: from 49.8 the next step gives about 50.1 for a target of
        // 50.
        if (cur_Score < display_Score)
        {
            cur_Score += 0.3f;
            float progressvalue = cur_Score / max_Score;
            setProgressBar(progressvalue);
        }

        // Each window is as wide as one step, so a rising score lands in it about once; from 0,
        // step 24 gives about 7.2.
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
        if (cur_Score > 99.6f && cur_Score < 99.9f)
        {
            AudioSystem.PlayTune = "s5";
        }
    }

    public void setProgressBar(float Score)
    {
        ProgressBarObject.fillAmount = Score;
    }
}
