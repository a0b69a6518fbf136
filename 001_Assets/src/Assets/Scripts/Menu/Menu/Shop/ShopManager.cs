/*
 * Fetches the shop item list and the SC charge list as a pair. They are served from
 * MessageCacheData while neither entry is expired; otherwise both network requests are queued. A
 * shared counter makes the listener run only after both responses arrive. Flush and FlushScItems
 * mark entries expired so the next call refetches, and AddPreloadRequest queues the pair with no
 * listener and no post.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class ShopManager
{
    public delegate void ShopItemListener(MessageGetShopItemListResponse shopItems, MessageGetScChargeListResponse scItems);

    // Adds request to send shop_item_list and sc_charge_list when preload, but don't run with Listener.
    public static void AddPreloadRequest(){
        WithShopData(null, false);
    }

    // Called to flush expired information.
    public static void Flush(){
        MessageCacheData.SetExpired(MessageCacheData.Key.Shop);
        FlushScItems();
    }

    // For sc exchange menu, not affecting shop menu
    public static void FlushScItems(){
        MessageCacheData.SetExpired(MessageCacheData.Key.ScCharge);
    }

    // Gets shopItems and scItems responses and returns to listener.
    public static void WithShopData(ShopItemListener listener){
        WithShopData(listener, true);
    }

    // Gets shopItems and scItems responses and returns to listener, postRequest is if post instantly or not.
    static void WithShopData(ShopItemListener listener, bool postRequest){
        // If either key is expired, both lists are refetched.
        bool needRequest = (MessageCacheData.Expired(MessageCacheData.Key.Shop) || MessageCacheData.Expired(MessageCacheData.Key.ScCharge));
        if(needRequest){
            // Counts down once per response, e.g. the shop answer brings it to 1 and the SC answer
            // to 0, which fires the listener.
            int waitingFor = 2;
            MessageGetShopItemListResponse shopResponse = null;
            MessageGetScChargeListResponse scResponse = null;
            System.Action answered = delegate() {
                waitingFor --;
                if(waitingFor <= 0 && listener != null){
                    // When both succeed, this re-enters the public overload, which checks expiry
                    // again before answering. On any failure the raw responses go straight to the
                    // listener.
                    if(shopResponse.Result == ResultCode.SUCCESS && scResponse.Result == ResultCode.SUCCESS)
                        WithShopData(listener);
                    else
                        listener(shopResponse, scResponse);
                }
            };
            NetworkManager.Controller.AddRequest(new MessageGetShopItemListRequest(), delegate(BaseMessage _response) {
                MessageGetShopItemListResponse response = _response as MessageGetShopItemListResponse;
                shopResponse = response;
                if(response.Result == ResultCode.SUCCESS){
                    MessageCacheData.Add(MessageCacheData.Key.Shop, response);
                    // Only a successful response replaces ShopListItems, which MoveReturnPanel and
                    // the campaign code read.
                    MessageCacheData.ShopListItems = response;
                }
                answered();
            });
            NetworkManager.Controller.AddRequest(new MessageGetScChargeListRequest(), delegate(BaseMessage _response) {
                MessageGetScChargeListResponse response = _response as MessageGetScChargeListResponse;
                scResponse = response;
                if(response.Result == ResultCode.SUCCESS){
                    MessageCacheData.Add(MessageCacheData.Key.ScCharge, response);
                }
                answered();
            });
            // With postRequest false, the queued requests wait for some other PostRequest call.
            if(postRequest)
                NetworkManager.Controller.PostRequest();
        }else{
            if(listener != null)
                listener(MessageCacheData.Get<MessageGetShopItemListResponse>(MessageCacheData.Key.Shop),
                         MessageCacheData.Get<MessageGetScChargeListResponse>(MessageCacheData.Key.ScCharge));
        }
    }
}
