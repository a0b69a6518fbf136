/*
 * Help dialog built on BetterDialog. Open instantiates the prefab and stores the callback, and the
 * OK button closes the dialog and then calls the callback if one was given.
 */
using UnityEngine;

public class AttributeHelpPage : BetterDialog
{
    private ModalDialog.ResponseCallback callback;

    public static void Open(ModalDialog.ResponseCallback _callback)
    {
        GameObject attributeHelpPage = Instantiate(ModalDialogHolder.Instance.attributeHelpPagePrefab) as GameObject;

        AttributeHelpPage page = attributeHelpPage.GetComponentInChildren<AttributeHelpPage> ();
        page.callback = _callback;
    }

    private void OnOkButton()
    {
        Close();

        if(callback != null) {
            callback();
        }
    }
}
