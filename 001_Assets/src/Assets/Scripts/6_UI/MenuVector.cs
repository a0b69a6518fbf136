/*
 * Fixed positions for menus and dialogs. standbyPos is where ModalDialog parks a closed dialog,
 * and modalDialogPos centers a dialog on the main camera's x and y at z -0.4.
 */
using UnityEngine;

public class MenuVector : object {
	public static Vector3 localPos {get{ return new Vector3(0f, 0f, -0.2f);}}
	public static Vector3 standbyPos {get{ return new Vector3(0f, 10000f, 0f);}}

	/// <summary>
	/// モーダルダイアログの座標を返す
	/// </summary>
	public static Vector3 modalDialogPos
	{
		get
		{
			var cameraPos = Camera.main.transform.position;
			return new Vector3(cameraPos.x, cameraPos.y, -0.4f);
		}
	}
}
