/*
 * Component with empty Start and Update; it has no behavior of its own.
 */
using UnityEngine;

public class ModalDialogButton : MonoBehaviour 
{
	void Start()
	{
		
	}
	
	

	void Update()
	{
		
	}
}
