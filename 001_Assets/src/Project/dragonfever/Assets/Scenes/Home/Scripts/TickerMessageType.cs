/// <summary>ティッカーの種類(MessageGetTickerMessageRequest の type).</summary>
public enum TickerMessageType
{
	Home = 1,
	Gacha = 2,
}
