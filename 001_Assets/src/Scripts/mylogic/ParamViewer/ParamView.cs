/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using System;
using UnityEngine;


[Serializable]
public class ParamView :MonoBehaviour
{

	#region MonoBehaviour API

	private void Start ()
	{
	}
				
	private void Update ()
	{
	}

	#endregion

}
