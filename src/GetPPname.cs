/*
 * Copies this object's InputField text into Log.PPTname when editing ends, and CreateFile uses
 * that value to name the output file.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetPPname : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        InputField nameField = gameObject.GetComponent<InputField>();
        var se = new InputField.SubmitEvent();
        se.AddListener(SubmitName);
        nameField.onEndEdit = se;
    }

    private void SubmitName(string pptName)
    {
        Debug.Log("submitted" + pptName);
        Log.PPTname = pptName;
    }

}
