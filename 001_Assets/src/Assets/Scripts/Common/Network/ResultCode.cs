// サーバ応答の結果コード (ConstResultCode と同じ値)
public static class ResultCode
{
	public const int SUCCESS = ConstResultCode.SYSTEM_OK;
}
