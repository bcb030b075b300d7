/*
 * Drives the results screen from two statics set by other code. While isReset is set, Update
 * restores the default text, shows CurrentLevelTxt and clears the flag. Later frames fill the bar
 * 0.2 per frame toward DisplayResultScore on a 0–100 scale. Above 75 it rotates the godrays, shows
 * the next level, picks a congratulation and plays the win tune once. Otherwise it shows an
 * encouragement and plays the loss tune once after the bar reaches its target.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultsUI : MonoBehaviour
{
    public Image ResultBar;
    public Image Godrays;

    public GameObject CurrentLevel;
    public static int CurrentLevelTxt;
    public GameObject MotivatingTxt;

    /// <summary>
    /// Starts true, so the first Update performs a full reset.
    /// </summary>
    public static bool isReset = true;

    public static float DisplayResultScore;
    public float CurrentResultScore;
    private int CurrentResultSession;
    public int randompick;
    public string ChosenText;

    private string[] Congrats = new string[]{
        "Een mooie prestatie! U heeft een niveau vrijgespeeld!",
        "Wow! U wordt steeds beter! U heeft een niveau vrijgespeeld!"
        , "Goed Werk! Uw navigatie vermogen verbetert! U heeft een niveau vrijgespeeld!",
        "Gefeliciteerd! Tijd voor de volgende uitdaging! U heeft een niveau vrijgespeeld!",
        "Geweldig! U blijft vooruitgang boeken! U heeft een niveau vrijgespeeld!",
        "Goed Gedaan! U kunt nog moeilijkere uitdagingen aan! U heeft een niveau vrijgespeeld!"
    };
    private string[] Failed = new string[]{
        "Goed geprobeerd! Het lijkt altijd onmogelijk, totdat het gedaan is!",
        "Blijf oefenen! Het is de tegenwind die de vlieger doet stijgen",
        "Met oefening zal ook dit lukken, geef niet op!",
        "Dit onderdeel is nog wat lastig. Blijf oefenen!",
        "Als u blijft oefenen zal dit onderdeel lukken!",
        "Goed geprobeerd! Blijf zo door gaan!",
        "Goed geprobeerd! Al doende leert men!",
        "Bijna! Als u oefent zal dit onderdeel ook lukken!",
        "Ga zo door, met meer oefening komt u er wel!"
        
    };
    /// <summary>
    /// Lets the win or loss tune be requested only once per reset.
    /// </summary>
    private bool allowedMusic = true;

    // Use this for initialization
    void Start()
    {
        // Both lookups are by name and need active scene objects named exactly CurrentLevel and
        // MotivatingTxt.
        CurrentLevel = GameObject.Find("CurrentLevel");
        Text levelText = CurrentLevel.GetComponent<Text>();
        levelText.text = string.Empty;

        MotivatingTxt = GameObject.Find("MotivatingTxt");
        Text MotivatingText = MotivatingTxt.GetComponent<Text>();
        MotivatingText.text = "Uw score wordt bepaald door de hoeveelheid punten die u verdiend heeft!";

    }

    // Update is called once per frame
    void Update()
    {
        // Reset lasts a single frame, because ResetResultBar clears the flag; it runs again only
        // when other code sets isReset.
        if (isReset)
        {
            ResetResultBar();

            MotivatingTxt = GameObject.Find("MotivatingTxt");
            Text MotivatingText = MotivatingTxt.GetComponent<Text>();
            MotivatingText.text = "Uw score wordt bepaald door de hoeveelheid punten die u verdiend heeft!";
            // Shows the level unchanged, for example 3, before any unlock.
            currentLeveltext();
        }

        

        if (!isReset)
        {

            // Runs every frame, so the message and the tune are rechecked while the bar fills.
            Motivation();

            // The bar can overshoot the target by up to 0.2.
            if (CurrentResultScore < DisplayResultScore)
            {
                CurrentResultScore += 0.2f;

                // A score of 60 gives a fill of 0.6.
                float progressvalue = CurrentResultScore / 100;

                setResultBar(progressvalue);
            }
            // Strictly above 75; while it holds, the godrays turn 1 degree each frame.
            if (CurrentResultScore > 75)
            {
                GodraysAnimation();
                // With CurrentLevelTxt 3, this shows 4.
                increaseLeveltext();
            }
        }
    }
    private void ResetResultBar() {
        Godrays.gameObject.SetActive(false);

        CurrentResultScore = 0;
        setResultBar(0);
        // The integer Random.Range excludes its maximum, so this gives 0 to 3 and only the first
        // four messages of each list are used.
        randompick = Random.Range(0, 4);
        allowedMusic = true;
        isReset = false;
    }
    /// <summary>
    /// Expects a fraction from 0 to 1, not raw coins.
    /// </summary>
    public void setResultBar(float Coins)
    {
        ResultBar.fillAmount = Coins;
    }
    public void GodraysAnimation()
    {
        Godrays.gameObject.SetActive(true);
        Godrays.transform.Rotate(0, 0, 1);
    }
    public void increaseLeveltext() {
        Text levelText = CurrentLevel.GetComponent<Text>();
        levelText.text=string.Format("{0}",1+ CurrentLevelTxt);
    }
    public void currentLeveltext()
    {
        Text levelText = CurrentLevel.GetComponent<Text>();
        levelText.text = string.Format("{0}", CurrentLevelTxt);
    }
    public void Motivation() {
        if (CurrentResultScore > 75)
        {
            ChosenText = Congrats[randompick];
            MotivatingTxt = GameObject.Find("MotivatingTxt");
            Text MotivatingText = MotivatingTxt.GetComponent<Text>();
            MotivatingText.text = ChosenText;
            if (allowedMusic) {
                AudioSystem.PlayTune = "GameWin";
                allowedMusic = false;
            }
        }
        // The failure text only appears once the bar has reached the target, so a score that will
        // end above 75 never shows it; exactly 75 shows neither text.
        if (CurrentResultScore >= DisplayResultScore && CurrentResultScore < 75)
        {
            ChosenText = Failed[randompick];
            MotivatingTxt = GameObject.Find("MotivatingTxt");
            Text MotivatingText = MotivatingTxt.GetComponent<Text>();
            MotivatingText.text = ChosenText;

            if (allowedMusic)
            {
                AudioSystem.PlayTune = "GameLoss";
                allowedMusic = false;
            }
        }
    }
}
