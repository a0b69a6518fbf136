/*
 * Shows a one-line ticker message fetched from the server or taken from the message cache. When
 * there is a message, Setup places the ticker on screen at y 305 and makes it live; when there is
 * none, it parks the ticker at y 10000. Either way, Setup then calls Callback. While the ticker is
 * live, Update loops the text: it slides in fast from x 320 to −256, holds there for 3 s, then
 * drifts left until its right end passes −320, and starts again.
 */
using UnityEngine;

public class TickerMessage : MonoBehaviour
{
	private enum messageStatus
	{
		slidein,
		wait,
		slideout,
	}

	// Inspector members
	public SpriteText message;
	// メッセージ更新が完了した時に呼ぶ
	public System.Action Callback;

	// Staticdata
	private const float slideInSpeed = 960f;
	private const float stoppingTime = 3f;
	private const float slideOutSpeed = 80f;
	private float defaultX = 320f;

	// Members
	private bool exist = false;
	private float x;
	private messageStatus state;
	private float waiting;

	public bool Exist
	{
		get { return exist; }
	}

	// Use this for initialization
	void Start ()
	{
		state = messageStatus.slidein;
		waiting = 0f;
		x = defaultX;
		gameObject.transform.localPosition = new Vector3(0,10000f,-2.5f);
		exist = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(exist == true)
		{
			// While the ticker object's world x lies outside ±defaultX, the text is shrunk to zero
			// and the loop restarts from the slide-in.
			if(gameObject.transform.position.x >= -defaultX)
			{
				if(gameObject.transform.position.x <= defaultX)
				{
					message.transform.localScale = Vector3.one;
					switch(state)
					{
					// in
					case messageStatus.slidein:
						x -= slideInSpeed*Time.deltaTime;
						// At 960 units/s, the 576-unit move from 320 to −256 takes 0.6 s.
						if(x < -256f)
						{
							x = -256f;
							state = messageStatus.wait;
						}
						break;
					//wait
					case messageStatus.wait:
						x = -256f;
						waiting += Time.deltaTime;
						if(waiting > stoppingTime)
						{
							state = messageStatus.slideout;
							waiting = 0f;
						}
						break;
					// out
					case messageStatus.slideout:
						x -= slideOutSpeed*Time.deltaTime;
						// The drift ends when the text's left x plus its full width is past −320,
						// so a long message drifts longer at 80 units/s.
						if(message.transform.localPosition.x + message.TotalWidth< -defaultX)
						{
							x = defaultX;
							state = messageStatus.slidein;
						}
						break;
					}
					Vector3 tmp = message.transform.localPosition;
					tmp.x = x;
					message.transform.localPosition = tmp;
				}
				else
				{
					message.transform.localScale = Vector3.zero;
					x = defaultX;
					state = messageStatus.slidein;
				}
			}
			else
			{
				message.transform.localScale = Vector3.zero;
				x = defaultX;
				state = messageStatus.slidein;
			}
		}
	}

	// リクエストを送って、受け取ったメッセージを表示する。
	public void ReceiveMessage(bool changeFlag, int type)
	{
		// 1はホーム、それ以外はガチャ
		string sKey = (type == 1) ? MessageCacheData.Key.TickerHome : MessageCacheData.Key.TickerGacha;
		// With changeFlag set the text is fetched again; otherwise the cached response for the key
		// is shown.
		if(changeFlag)
		{
			// リクエストを飛ばす
			NetworkManager.Controller.AddRequest(new Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetTickerMessageRequest(type), (Dorbetor.PELRILIO.DragonFever.Protocol.BaseMessage _response) =>
			{
				Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetTickerMessageResponse info = _response as Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetTickerMessageResponse;
				// A missing or unsuccessful response changes nothing and does not call Callback.
				if(info != null && info.Result == ResultCode.SUCCESS)
				{
					// An empty message is cached as null, so later cached reads also hide the
					// ticker.
					if(info.Message.Equals(string.Empty))
					{
						MessageCacheData.AddPersistent(sKey, null);
						Setup(null);
					}
					else
					{
						MessageCacheData.AddPersistent(sKey, info);
						Setup(info);
					}
				}
				
			});
			NetworkManager.Controller.PostRequest();
		}
		else
		{
			Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetTickerMessageResponse info = MessageCacheData.GetPersistent
				<Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetTickerMessageResponse>(sKey);
			Setup (info);
		}
	}

	// メッセージをUIにセットする
	private void Setup(Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetTickerMessageResponse info)
	{
		if(info != null)
		{
			gameObject.transform.localPosition = new Vector3(0,305f,-2.5f);
			message.Text = info.Message;
			state = messageStatus.slidein;
			exist = true;
		}
		else
		{
			gameObject.transform.localPosition = new Vector3(0,10000f,-2.5f);
			exist = false;
		}
		// Callback runs whether or not a message is shown.
		if(Callback != null)
		{
			Callback();
		}
	}
}
