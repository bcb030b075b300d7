using UnityEngine;
using UnityEngine.UI;

public class GetPPname : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        InputField searchField = gameObject.GetComponent<InputField>();
        var se = new InputField.SubmitEvent();
        se.AddListener(SubmitName);
        // onEndEdit is replaced, so any listeners set in the inspector are dropped.
        searchField.onEndEdit = se;
    }

    private void SubmitName(string arg0)
    {
        Debug.Log("submitted" + arg0);
        // CreateFile reads this name to build the output file name.
        Log.PPTname = arg0;
    }

}
