/*
 * Draws a vertical scroll bar that tracks a UIScrollList. Setup stores the list, registers
 * MoveScrollBar as the list's input delegate once, and sizes the middle pieces of the frame and
 * bar from the viewable height. It then places the bar beside the list according to the
 * scrollBarType, or hides the whole object when the view already covers the content. After that,
 * MoveBarControl runs from both the input delegate and every Update. It squeezes the bar when the
 * list is pulled past either end, and moves the bar along the frame by the list's scroll position.
 */
using UnityEngine;

/// <summary>
///  スクロールバー
/// </summary>
public class ScrollBar : MonoBehaviour
{
	#region Enumerations
	/// <summary>
	///  スクロールバータイプ
	/// </summary>
	public enum scrollBarType
	{
		/// <summary>
		/// common falls to the default branch in Setup: 0.90 of the view height and no position
		/// offset.
		/// </summary>
		common,
		Menu,
		MissionMenu,
		Gacha
	}
	#endregion

	#region Constant
	/// <summary>
	///  スクロールバー部分の番号（上）
	/// </summary>
	private const int top = 0;
	
	/// <summary>
	///  スクロールバー部分の番号（中）
	/// </summary>
	private const int middle = 1;
	
	/// <summary>
	///  スクロールバー部分の番号（下）
	/// </summary>
	private const int bottom = 2;
	#endregion
	
	#region Inspector
	/// <summary>
	///  スクロールバーのオブジェクト
	/// </summary>
	public GameObject moveBar;
	
	/// <summary>
	///  スクロールバーのスプライト（上・中・下の3分割）
	/// </summary>
	public SimSprite[] Bar;
	
	/// <summary>
	///  スクロールバーの枠のスプライト（上・中・下の3分割）
	/// </summary>
	public SimSprite[] Base;
	#endregion
	
	#region Variables
	/// <summary>
	///  スクロールリストのデリゲートをスクロールバーから呼び出した際にスクロールバー側のデリゲートに重複される事を防ぐフラグ
	/// </summary>
	private bool delgateSetFlag;
	
	/// <summary>
	///  スクロールリスト
	/// </summary>
	private UIScrollList scrollListClone;
	
	/// <summary>
	///  スクロールバーの上部と下部を合わせた高さ
	/// </summary>
	private float sizeTopBottom;
	
	/// <summary>
	///  スクロールバーの拡縮レート
	/// </summary>
	private float barScale;
	
	/// <summary>
	///  スクロールバーのトップ部分のローカル座標
	/// </summary>
	private Vector3 barTopLocalPosition = Vector3.zero;
	
	/// <summary>
	///  スクロールバーのボトム部分のローカル座標
	/// </summary>
	private Vector3 barBottomLocalPosition = Vector3.zero;
	
	/// <summary>
	///  動かすスクロールバーのローカル座標
	/// </summary>
	private Vector3 moveBarLocalPosition = new Vector3(0, 0, -0.1f);
	
	/// <summary>
	///  スクロールバーの初期高さ
	/// </summary>
	private float defaultHeight;
	#endregion
	
	#region Functions
	/// <summary>
	/// The top and bottom frame heights are summed here once. MoveBarControl adds them to the frame
	/// middle's height to get the track length, even though Setup hides those two frame pieces with
	/// a zero scale.
	/// </summary>
	private void Start()
	{
		// スクロールバーの上部と下部を合わせた高さを求める
		sizeTopBottom = Base[top].height + Base[bottom].height;
	}
	
	private void Update()
	{		
		if (scrollListClone != null)
		{
			MoveScrollBar();
		}
	}
	
	/// <summary>
	///  スクロールバーのセットアップ
	/// </summary>
	/// <param name='scrollList'>
	///  横スクロールと連動させたいスクロールリスト
	/// </param>
	public void Setup(UIScrollList scrollList)
	{
		Setup(scrollList, scrollBarType.common);
	}
	
	/// <summary>
	///  スクロールバーのセットアップ
	/// </summary>
	/// <param name='scrollList'>
	///  横スクロールと連動させたいスクロールリスト
	/// </param>
	/// <param name='type'>
	///  スクロールバーのタイプ
	/// </param>
	public void Setup(UIScrollList scrollList, scrollBarType type)
	{
		// リストがある場合
		if (scrollList != null)
		{
			// A null argument keeps the list from an earlier Setup, so Setup can be run again to
			// resize for that list.
			scrollListClone = scrollList;
		}
		
		// スクロールバーの処理をスクロールリストのデリゲートに加えておく（まだされていない場合のみ）
		if (delgateSetFlag == false)
		{
			// The flag keeps repeated Setup calls from registering this handler on the list more
			// than once.
			scrollListClone.SetInputDelegate(new EZInputDelegate(MoveScrollBar));
			delgateSetFlag = true;
		}
		
		// スクロールリストのビューエリアの縦位置を取得
		float viewHeight = scrollListClone.viewableArea.y;
		
		// スクロールリストのアンビューエリアを取得
		float UnviewHeight = scrollListClone.UnviewableArea;		
		
		// The bar's base position is half the viewable width to the right of the list's local x,
		// at the list's local y; each type then adds its own offset.
		float obstaclePositionX = scrollListClone.transform.localPosition.x  + scrollListClone.viewableArea.x / 2;
		float obstaclePositionY = scrollListClone.transform.localPosition.y;
		
		// スクロールバーの拡張レートを求める
		if ((viewHeight + UnviewHeight) != 0)
		{
			// This is the visible fraction of the content: a 300-high view over 600 hidden units
			// gives 300 / (300 + 600) = 0.333.
			barScale = viewHeight / (viewHeight + UnviewHeight);
		}
		else
		{
			// With no area at all, the value is forced above 1 so the branch below hides the bar
			// instead of dividing by zero.
			barScale = 999f;
		}
		
		// スクロールバーの拡縮が無い場合
		if (barScale >= 1)
		{	
			// A zero scale hides the bar and its frame when everything fits in the view.
			gameObject.transform.localScale = Vector3.zero;
		}
		// スクロールバーの拡縮がある場合
		else if (barScale < 1)
		{
			gameObject.transform.localScale = Vector3.one;
			
			// Every type sets the bar middle to width 8 and the frame middle to width 10. The
			// height is 0.90 or 0.85 of the view height, and each type has its own x and y offset.
			switch (type)
			{
				// ガチャメニューのスクロールバー
				case scrollBarType.Gacha:
					// スクロールバーと枠の中部サイズ、位置を変更
					Bar[middle].SetSize(8, viewHeight * 0.90f);
					Base[middle].SetSize(10, viewHeight * 0.90f);
					gameObject.transform.localPosition = new Vector3(obstaclePositionX - 10, obstaclePositionY + 20, -0.1f);
					break;
				case scrollBarType.Menu:
					// スクロールバーと枠の中部サイズ、位置を変更
					Bar[middle].SetSize(8, viewHeight * 0.85f);
					Base[middle].SetSize(10, viewHeight * 0.85f);
					gameObject.transform.localPosition = new Vector3(obstaclePositionX, obstaclePositionY + 20, -0.1f);
					break;
				case scrollBarType.MissionMenu:
					// スクロールバーと枠の中部サイズ、位置を変更
					Bar[middle].SetSize(8, viewHeight * 0.85f);
					Base[middle].SetSize(10, viewHeight * 0.85f);
					gameObject.transform.localPosition = new Vector3(obstaclePositionX + 5, obstaclePositionY + 20, -0.1f);
					break;
				default:
					// スクロールバーと枠の中部サイズ、位置を変更
					Bar[middle].SetSize(8, viewHeight * 0.90f);
					Base[middle].SetSize(10, viewHeight * 0.90f);
					gameObject.transform.localPosition = new Vector3(obstaclePositionX, obstaclePositionY, -0.1f);
					break;
			}
			
			// スクロールバーの枠の上部と下部を表示しない
			Base[top].transform.localScale = Vector3.zero;
			Base[bottom].transform.localScale = Vector3.zero;
			
			// スクロールバーの中部の高さを拡縮率で算出（算出後-16fしている）
			defaultHeight = Bar[middle].height * barScale - 16f;
			
			// スクロールバーを動かすメソッドの呼び出し
			MoveBarControl();
		}
	}
	
	/// <summary>
	///  スクロールバーの動きを制御するメソッド
	/// </summary>
	private void MoveBarControl()
	{
		// スクロールバーの拡縮が無い場合は終了
		if (barScale >= 1)
		{	
			// This also guards the Update and delegate paths, which call this method even when
			// Setup has hidden the bar.
			return;
		}
		
		// 現在のスクロール位置を取得する
		float currentPosition = scrollListClone.ScrollPosition;
		
		// ビューエリアの半分の長さを求める
		float viewHalfHeight = scrollListClone.viewableArea.y / 2;
		
		// アンビューエリアを取得する
		float UnviewHeight = scrollListClone.UnviewableArea;	
		
		// スクロールバー中部の拡縮レート
		float scaleMuliple = 1;
		
		// 現在位置1以上の場合
		if (currentPosition >= 1)
		{
			// Past the end (a position above 1), the bar shrinks by the overshoot. A half view of
			// 150, 600 hidden units and a position of 1.1 give (150 − 0.1 × 600) / 150 = 0.6.
			scaleMuliple = (viewHalfHeight - (currentPosition - 1) * UnviewHeight) / viewHalfHeight;
		}
		// 現在位置0以下の場合
		else if ( currentPosition <= 0)
		{
			// Before the start (a position below 0), the same rule is mirrored, so −0.1 also gives
			// 0.6. Any position inside 0 to 1 keeps the factor at 1.
			scaleMuliple = (viewHalfHeight + (currentPosition) * UnviewHeight) / viewHalfHeight;
		}
		
		// 拡縮レートが0未満の場合
		if (scaleMuliple < 0)
		{
			// A large overshoot would otherwise give a negative height.
			scaleMuliple = 0;
		}

		// スクロールバー上部のローカル座標を算出
		barTopLocalPosition.y = defaultHeight * scaleMuliple / 2 - 0.1f;
		
		// スクロールバー下部のローカル座標を算出
		barBottomLocalPosition.y = -(defaultHeight * scaleMuliple) / 2 + 0.1f;
		
		// スクロールバー中部のサイズを変更する
		Bar[1].SetSize(8, defaultHeight * scaleMuliple);		
		
		// スクロールバー上部のローカル座標を変更する
		Bar[top].transform.localPosition = barTopLocalPosition;
		
		// スクロールバー下部のローカル座標を変更する
		Bar[bottom].transform.localPosition = barBottomLocalPosition;		
		
		// 現在位置が0～1の数値に収まるように調整する
		currentPosition = (currentPosition > 1 ? 1 : currentPosition < 0 ? 0 : currentPosition);
		
		// 現在位置を-1～1の間に収める(上に行くほどプラスの値となる)
		currentPosition = (currentPosition - 0.5f) * 2;
		
		// 動かせるスクロールバーが上下に動ける最大値を求める
		float moveBarMaxYpos = (Base[middle].height + sizeTopBottom - (Bar[top].height + Bar[middle].height + Bar[bottom].height)) / 2;

		// 現在位置の値により、動かすスクロールバーのローカルYポジションを求める
		float moveBarYpos = -currentPosition * moveBarMaxYpos;
		
		// 動かういスクロールバーのローカル座標を変更する
		moveBarLocalPosition.y = moveBarYpos;
		
		// Position 0 maps to −1 and so to +moveBarMaxYpos, the top of the track; position 1 maps
		// to the bottom. The travel each way is half of the frame's total height minus the bar's
		// total height: a frame of 300 and a bar of 100 allow ±100.
		moveBar.transform.localPosition = moveBarLocalPosition;
	}
	
	/// <summary>
	///  スクロールバーを動かす処理（引数あり）
	/// </summary>
	/// <param name='ptr'>
	///  ポインタ
	/// </param>
	private void MoveScrollBar(ref POINTER_INFO ptr)
	{
		// スクロールリストが存在する場合
		if (scrollListClone != null)
		{
			// The list's input delegate needs this signature; the pointer argument is not read.
			MoveBarControl();
		}
	}
	
	/// <summary>
	///  スクロールバーを動かす処理（引数なし）
	/// </summary>
	private void MoveScrollBar()
	{
		// スクロールリストが存在する場合
		if (scrollListClone != null)
		{
			// Runs every frame from Update once a list has been set.
			MoveBarControl();
		}
	}
	#endregion
}
