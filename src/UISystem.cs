/*
 * Shows on-screen prompts, a timed gameplay message, a pause panel and an animated coin award.
 * Awake runs Init, which caches Text components and the first four children of score, so those
 * children must be in this order: total text, moving coin, target, source. DisplayMessage shows a
 * message that a coroutine hides after five seconds. UpdateCoinText sends a coin from the source
 * toward the target in Update and updates the total text when it arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UISystem : MonoBehaviour {

    public enum GAMEPLAY_MESSAGE
   {
       MEASURING_AREA, 
       ADJUST_ORIENTATION,
       MOVE_TEXT
   }

   public enum TextType
   {
       START_TEXT,
       LOCK_TEXT
   }

   public GameObject inputInfo;
	public GameObject message;
    public GameObject pauseObj;
    public GameObject score;
	
	private Text inputInfoText;
	private Text msgText;
    private bool isPauseScreenOn;

   private Text totalCoinsText;
   private GameObject currentCoinTrans;
   private GameObject coinUpdateTarget;
   private GameObject coinUpdateSource;
   /// <summary>
   /// Indexed by the TextType value, so the enum order must match the array order; the third entry
   /// has no TextType and is never picked.
   /// </summary>
   private string[] inputTexts = {"Press Enter To Start", "Press Space Bar To Lock The Angle", "Let's Move!"};
   /// <summary>
   /// Indexed by GAMEPLAY_MESSAGE, so ADJUST_ORIENTATION (1) selects the second entry.
   /// </summary>
   private string[] msgTexts = { "Point The Target With The Measuring Stick!", "Adjust Orientation Towards The Target Perfectly!", "Let's Move!" };

   private bool updateScore;
   private int totalCoin;
   /// <summary>
   /// Units per second toward the target, because Update multiplies it by deltaTime.
   /// </summary>
   private float coinMoveSpeed = 200;


   void Awake()
   {
        Init();
   }

    // Update is called once per frame
    void Update()
    {
        if (updateScore)
        {
            currentCoinTrans.transform.position = Vector3.MoveTowards(currentCoinTrans.transform.position, coinUpdateTarget.transform.position, Time.deltaTime * coinMoveSpeed);

            // MoveTowards returns the target position exactly once it is within reach, so the
            // equality test ends the animation, and the total is shown only then.
            if (currentCoinTrans.transform.position == coinUpdateTarget.transform.position)
            {
                updateScore = false;
                currentCoinTrans.SetActive(false);
                totalCoinsText.text = "Total Coins: " + totalCoin.ToString();
                totalCoin = 0;
                
               
            }

            
        }
    }

	void Init()
	{
        inputInfo.SetActive(true);
		inputInfoText = inputInfo.GetComponent<Text>();

        message.SetActive(true);
		msgText = message.GetComponent<Text>();

        // The gameplay message and pause panel start hidden until DisplayMessage or PauseScreen
        // shows them.
        message.SetActive(false);
        pauseObj.SetActive(false);

        totalCoinsText = score.transform.GetChild(0).GetComponent<Text>();
        currentCoinTrans = score.transform.GetChild(1).gameObject;
        currentCoinTrans.SetActive(false);
        coinUpdateTarget = score.transform.GetChild(2).gameObject;
        coinUpdateSource = score.transform.GetChild(3).gameObject;
	}



    public void UpdateInputInfoText(TextType textType_)
    {
        inputInfo.SetActive(true);
        // Example: LOCK_TEXT (1) shows "Press Space Bar To Lock The Angle".
        inputInfoText.text = inputTexts[(int)textType_];
    }

    public void DisplayMessage(GAMEPLAY_MESSAGE msg_)
    {
        
        message.SetActive(true);
        msgText.text = msgTexts[(int)msg_];
        // Each call restarts the 5 second hide timer, so an earlier timer cannot hide a later
        // message early.
        StopAllCoroutines();
        StartCoroutine(ShowGamePlayMSG());
    }

    public void DisableInputInfoText()
    {
        inputInfo.SetActive(false);
    }

    public void DisableGamePlayMSG()
    {
        message.SetActive(false);
    }


    public void PauseScreen()
    {
        pauseObj.SetActive(true);
        isPauseScreenOn = true;
    }

    public void DisablePause()
    {
        pauseObj.SetActive(false);
        isPauseScreenOn = false;
    }

    public void ResumeButtonClicked()
    {
        DisablePause();
    }

    public bool IsPauseScreenON
    {
        get { return isPauseScreenOn; }
    }


    

    /// <summary>
    /// Calling this again while a coin is moving restarts it at the source and replaces the pending
    /// total, so only the latest total appears.
    /// </summary>
    public void UpdateCoinText(int currentCoin_, int totalCoin_)
    {
        updateScore = true;
        totalCoin = totalCoin_;
        string currentCoin = currentCoin_.ToString() + "+";
        currentCoinTrans.SetActive(true);
        // Source and coin are both children of score, so copying the local position puts the coin
        // at the source.
        currentCoinTrans.transform.localPosition = coinUpdateSource.transform.localPosition;
        currentCoinTrans.GetComponent<Text>().text = currentCoin;
    }

  

    /// <summary>
    /// WaitForSeconds uses scaled time, so a Time.timeScale of 0 delays the hide.
    /// </summary>
    IEnumerator ShowGamePlayMSG()
    {
        yield return new WaitForSeconds(5.0f);
        message.SetActive(false);
    }
   
}
