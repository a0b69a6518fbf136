/*
 * Delivers news status and guide-image data to listeners, from MessageCacheData while both cached
 * entries are fresh and otherwise from the server, then destroys its own GameObject. The bool
 * passed with the status is true for a server response and false for a cached one. Listeners must
 * be attached before Start runs, since on the cache path both events fire and the object is
 * destroyed within Start.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class PopupNewsChecker : MonoBehaviour
{
    public event System.Action<MessageGetStatusResponse, bool> OnReceiveResponse;
    public event System.Action<MessageGetGuideImagesResponse> OnReceiveGuideResponse;

    void Start()
    {   
        // One expired key is enough to refetch both responses.
        if (MessageCacheData.Expired(MessageCacheData.Key.News) ||
            MessageCacheData.Expired(MessageCacheData.Key.GuideImage))
        {
            RequestToServer();
        }
        else
        {
            ResponseFromCache();
        }
    }

    void RequestToServer()
    {
        {
            // この処理なしでは、ニュースポップアップが表示されない (従来の仕組みを踏襲して直したのだから従来どおり表示されるようにしておく)
			NetworkManager.Controller.AddRequest(
				new MessageGetStatusRequest(), 
				(BaseMessage _response) =>
				{
					if( OnReceiveResponse != null ){
						MessageGetStatusResponse response = _response as MessageGetStatusResponse;
						// The response is cached only when a status listener is attached.
						MessageCacheData.Add( MessageCacheData.Key.News, response );
						
						OnReceiveResponse( response, true );
					}
				}
			);
			
			NetworkManager.Controller.AddRequest(
				new MessageGetGuideImagesRequest(), 
				(BaseMessage _response) =>
			   	{
			   		if( OnReceiveGuideResponse != null ){
						MessageGetGuideImagesResponse response = _response as MessageGetGuideImagesResponse;
						MessageCacheData.Add( MessageCacheData.Key.GuideImage, response );

			   			OnReceiveGuideResponse( response );
					}
			   
			   		// Destruction waits for the guide-images reply, the second queued request,
			   		// even when no listener handles it.
			   		Destroy( gameObject );
			   	}
			);
		}
		NetworkManager.Controller.PostRequest();
    }

	/// <summary>
	/// キャッシュがサーバー上も有効なら、送信処理はせずこちらの処理だけ呼び出される。
	/// </summary>
    void ResponseFromCache()
    {
		MessageGetStatusResponse cache = MessageCacheData.Get<MessageGetStatusResponse>(MessageCacheData.Key.News);
        if (cache != null && OnReceiveResponse != null)
        {
            OnReceiveResponse(cache, false);
        }
        
        MessageGetGuideImagesResponse guidecache = MessageCacheData.Get<MessageGetGuideImagesResponse>(MessageCacheData.Key.GuideImage);
        if (guidecache != null && OnReceiveGuideResponse != null)
        {
            OnReceiveGuideResponse(guidecache);
        }
		Destroy(gameObject);
    }
}
