/*
 * Looks up the scene object named MonsterFocusDialog once at start, then asks it to run its Open
 * handler when the attribute, tribe or rarity button is pressed.
 */
using UnityEngine;

public class BookMenuFocusHandler : MonoBehaviour {
    GameObject focusDialog = null;
    // Use this for initialization
    void Start () {
        // Find runs once, so the dialog must already exist in the scene when Start runs, or the
        // button handlers fail.
        focusDialog = GameObject.Find("MonsterFocusDialog");
    }
        
    // Update is called once per frame
    void Update () {
    }

    private void OnAttributeButton()
    {
        focusDialog.SendMessage("Open");
    }

    private void OnTribeButton()
    {
        focusDialog.SendMessage("Open");
    }

    private void OnRarityButton()
    {
        focusDialog.SendMessage("Open");
    }

}
