/*
 * Asks whether to send gift cards to everyone, sends them in one bulk request if confirmed, and
 * reports how many were sent. It then destroys its own GameObject. Start drives the whole flow, so
 * the object only needs to be created. The Detail and Close choices end it without a request.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ギフトカードの「すべて」送る画面
/// </summary>
public class GiftCardSendAll : MonoBehaviour
{

    // =========================
    //   コルーチン
    // =========================
    IEnumerator Start()
    {
        yield return StartCoroutine(ConfirmSendAll());

        Destroy(gameObject);
    }

    //----------------------------------------------
    void Update()
    {

    }

    //----------------------------------------------
    IEnumerator ConfirmSendAll()
    {
        // isBusy holds the wait loop until any button is pressed. isDetail marks both Detail and
        // Close as exits, so only Give reaches the request.
        bool isBusy = true;
        bool isDetail = false;
        {
            ModalDialogS.ResponseParameterS param = new ModalDialogS.ResponseParameterS();
            param.text = "$_GIFT_CARD_CONFIRM_SENDALL";
            param.buttonAText = "$_COMMON_GIVE";
            param.buttonACallback = delegate() {
                isBusy = false;
            };
            param.buttonBText = "$_COMMON_DETAIL";
            param.buttonBCallback = delegate() {
                isBusy = false;
                isDetail = true;
                // Detail also asks SceneLoader to load the Gift menu before this object is
                // destroyed.
                SceneLoader.Instance.RequestLoadLevel(HomeMenuController.MenuType.Gift);
            };
            param.buttonCText = "$_CLOSE";
            param.buttonCCallback = delegate() {
                isBusy = false;
                isDetail = true;
            };
            ModalDialog.Small.Open(param);
        }
        while (isBusy)
        {
            yield return null;
        }
        if (isDetail)
        {
            yield break;
        }

        Dorbetor.PELRILIO.DragonFever.Protocol.MessageBulkSendGiftCardResponse response = null;
        ServerConnection.AddRequest(new Dorbetor.PELRILIO.DragonFever.Protocol.MessageBulkSendGiftCardRequest(), delegate (Dorbetor.PELRILIO.DragonFever.Protocol.BaseMessage _response) {
            response = _response as Dorbetor.PELRILIO.DragonFever.Protocol.MessageBulkSendGiftCardResponse;
        });
        yield return StartCoroutine(ServerConnection.PostRequest());

        // On a failure code or a null response no dialog is shown, and Start still destroys the
        // object.
        if (response != null && response.Result == ResultCode.SUCCESS)
        {
            bool isBusy2 = true;
            string text = string.Empty;
            // A Num above zero is passed into the sent-all text; for example, 3 is formatted into
            // that message. Zero or less shows the message for nobody sent.
            if (response.Num > 0)
            {
                text = string.Format(StaticMessage.GetMessage("$_GIFT_CARD_SENDED_ALL"), response.Num);
            }
            else
            {
                text = StaticMessage.GetMessage("$_GIFT_CARD_SENDED_NOBODY");
            }
            ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(
                text,
                delegate () {
                    isBusy2 = false;
                }
                );
            ModalDialog.Small.Open(param);
            while (isBusy2)
            {
                yield return null;
            }
        }
    }
}
