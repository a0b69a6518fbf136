/*
 * Owns a fixed pool of monster icon buttons, one friend button and a drag marker shared by the
 * monster menus, and offers pool, collider, leader and drag helpers over them. Start builds all of
 * these under one parent placed at MenuVector.standbyPos, so no other method should run before
 * Start has run. Menus take buttons through FreeButton and give them back with RevertHierarchy,
 * which reparents them to the pool and clears them. Other classes reach the component through
 * Instance, which searches the scene by object name on every access.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterMenuCommon : MonoBehaviour {
	public GameObject	 iconButton      = null;
	public GameObject	 friendButton    = null;
	public GameObject	 emptyButton     = null;
	public GameObject	 questionButton  = null;
	public Object		 dragEnterMarker = null;

	/// <summary>
	/// Each read pops a button off the free stack, so reading it twice hands out two buttons; it
	/// returns null once all pooled buttons are out.
	/// </summary>
	public GameObject FreeButton
	{
		get{ return FreeButtonList.Count > 0 ? FreeButtonList.Pop() : null;}
	}
	/// <summary>
	/// The single friend button is created in Start and never enters the free stack.
	/// </summary>
	public GameObject FriendButton
	{
		get;
		private set;
	}
	
	private Stack<GameObject>  FreeButtonList;
	private GameObject		   ButtonPoolList;
	private List<GameObject>   ButtonList;
	private GameObject		   DragEnterMarkerObj;

	public static MonsterMenuCommon Instance
	{
		get
		{
			// Returns null when no object named MonsterMenuCommon exists in the scene.
			GameObject obj = GameObject.Find( "MonsterMenuCommon" );
			if ( obj != null )
			{
				return obj.GetComponent<MonsterMenuCommon>();
			}
			else
			{
				return null;
			}
		}
	}
	
	
	//---------------------------------------
	// Use this for initialization.
	//---------------------------------------	
	private void Start () {
		ButtonPoolList = new GameObject( "MonsterIconButtonPoolList" );
		ButtonPoolList.transform.parent = gameObject.transform;
		ButtonPoolList.transform.localPosition = MenuVector.standbyPos;
		
		ButtonList = new List<GameObject>();
		// The pool is fixed at 25 icon buttons, and FreeButton returns null once all of them are
		// handed out.
		for( int i = 0; i < 25; ++i )
		{
			GameObject obj = Instantiate( iconButton ) as GameObject;
			obj.transform.parent = ButtonPoolList.transform;
			obj.transform.localPosition = Vector3.zero;
			ButtonList.Add(obj);
		}
		
		FriendButton = Instantiate( friendButton ) as GameObject;
		FriendButton.transform.parent = ButtonPoolList.transform;
		FriendButton.transform.localPosition = Vector3.zero;
		
		// Every icon button starts out free; the stack hands them out last-created first.
		FreeButtonList = new Stack<GameObject>();
		foreach( GameObject obj in ButtonList )
		{
			FreeButtonList.Push( obj );
		}
		
		DragEnterMarkerObj = Instantiate( dragEnterMarker ) as GameObject;
		DragEnterMarkerObj.transform.parent = gameObject.transform;
		DragEnterMarkerObj.transform.localPosition = MenuVector.standbyPos;
	}
	
	
	//---------------------------------------
	// Update is called once per frame.
	//---------------------------------------
	private void Update () {
	}
	
	
	//---------------------------------------
	// Each parent change for ScrollView's problem.
	// below 2 methods are the same.
	//---------------------------------------
	public void RevertHierarchy()
	{
		// Clearing the stack first and then pushing each button once puts every button in it
		// exactly once, whether or not it was handed out.
		FreeButtonList.Clear();
		foreach( GameObject obj in ButtonList )
		{
			obj.transform.parent = ButtonPoolList.transform;
			obj.transform.localPosition = Vector3.zero;
			
			MonsterIconButton button = obj.GetComponent<MonsterIconButton>();
			button.Clear();
			FreeButtonList.Push( obj );		
		}
	}
	
	
	//----------------------------------
	public void RevertHierarchy( GameObject obj )
	{
		// Pushes without checking membership, so it should only get a button taken through
		// FreeButton and not yet returned, or the stack will hold that button twice.
		obj.transform.parent = ButtonPoolList.transform;
		obj.transform.localPosition = Vector3.zero;
		
		MonsterIconButton button = obj.GetComponent<MonsterIconButton>();
		button.Clear();
		FreeButtonList.Push( obj );		
	}
	
	
	//---------------------------------------
	public void ButtonDisabled( GameObject ignoreObj )
	{
		foreach( GameObject obj in ButtonList )
		{
			// Turns off the collider of every icon button except ignoreObj, plus the friend
			// button's; ButtonEnabled turns all of them back on, ignoreObj included.
			if ( obj.Equals(ignoreObj) == false && obj.collider != null )
			{
				obj.collider.enabled = false;
			}
		}
		if ( FriendButton.collider != null )
		{
			FriendButton.collider.enabled = false;
		}
	}

	
	//---------------------------------------
	public void ButtonEnabled()
	{
		foreach( GameObject obj in ButtonList )
		{
			if ( obj.collider != null )
			{
				obj.collider.enabled = true;
			}
		}
		if ( FriendButton.collider != null )
		{
			FriendButton.collider.enabled = true;
		}
	}

	
	//---------------------------------------
	public void SetNewLeader( long Uid )
	{
		// Both searches return the first matching button in the pool, so only monsters shown on a
		// pooled icon button count.
		GameObject newLeaderObj = ButtonList.Find( delegate( GameObject obj )
		                                          {
			MonsterIconButton button = obj.GetComponent<MonsterIconButton>();
			return button != null && button.MyMonsterInfo != null && button.MyMonsterInfo.Uid == Uid;
		} );

		GameObject nowLeaderObj = ButtonList.Find( delegate( GameObject obj )
		                                          {
			bool leader = true;
			MonsterIconButton button = obj.GetComponent<MonsterIconButton>();
			return button != null && button.MyMonsterInfo != null && button.MyMonsterInfo.Leader == leader;
		} );

		// Nothing changes unless both a button for Uid and a current leader button are found. Then
		// the leader flags move from the old leader to the new one, each button redraws through
		// SetupLeaderImage, and AnalyticsManager gets the player's stored info for Uid.
		if ( newLeaderObj != null && nowLeaderObj != null )
		{
			MonsterIconButton newMonster = newLeaderObj.GetComponent<MonsterIconButton>();
			newMonster.MyMonsterInfo.Leader = true;
			newMonster.MyMonsterInfo.LeaderSelectable = false;
			newLeaderObj.SendMessage( "SetupLeaderImage" );
			
			MonsterIconButton nowMonster = nowLeaderObj.GetComponent<MonsterIconButton>();
			nowMonster.MyMonsterInfo.Leader = false;
			nowMonster.MyMonsterInfo.LeaderSelectable = true;
			nowLeaderObj.SendMessage( "SetupLeaderImage" );
			
			AnalyticsManager.LeadMonsterSet(PlayerDataUtility.PlayerData.PlayerMyMonster.MyMonsterInfoList[Uid]);
		}
	}
	

	//---------------------------------------
	public void CancelDrag()
	{
		// Cancels only buttons that are dragging, across the pool and the friend button; the menu
		// button handlers call this before they change anything.
		foreach( GameObject obj in ButtonList )
		{
			UIButton button = obj.GetComponent<UIButton>();
			if ( button != null && button.IsDragging )
			{
				button.CancelDrag();
			}			
		}
		UIButton friendbutton = FriendButton.GetComponent<UIButton>();
		if ( friendbutton != null && friendbutton.IsDragging )
		{
			friendbutton.CancelDrag();
		}
	}

	
	//---------------------------------------
	public void SetDragEnterMarker( Vector3 pos )
	{
		// The marker shows by moving to pos and playing its animation, if it has one;
		// ResetDragEnterMarker hides it by sending it back to standbyPos and stopping the
		// animation.
		DragEnterMarkerObj.transform.localPosition = pos;
		
		Animation anim = DragEnterMarkerObj.GetComponent<Animation>();
		if ( anim != null )
		{
			anim.Play();
		}
	}
	
	
	//---------------------------------------
	public void ResetDragEnterMarker()
	{
		DragEnterMarkerObj.transform.localPosition = MenuVector.standbyPos;
		Animation anim = DragEnterMarkerObj.GetComponent<Animation>();
		if ( anim != null )
		{
			anim.Stop();
		}
	}
}
