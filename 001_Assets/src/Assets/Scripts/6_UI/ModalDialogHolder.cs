/*
 * Holds the shared dialog instances. Instance finds the scene's ModalDialogHolder on first use and
 * caches it, and searches again if the cached object has been destroyed.
 */
using UnityEngine;
using System;

public class ModalDialogHolder : MonoBehaviour
{
	public UnityEngine.Object dailyBonusPrefab;
	public UnityEngine.Object monsterBoxFullPrefab;
	public UnityEngine.Object attributeHelpPagePrefab;

	public ModalDialogS Small;
	public ModalDialogSNS SNS;
	public ModalDialogBonus Bonus;
	public ModalDialogS Error;
	
	private static ModalDialogHolder instance;
	
	public static ModalDialogHolder Instance
	{
		get
		{
			if (instance == null) instance = FindObjectOfType(typeof(ModalDialogHolder)) as ModalDialogHolder;
			return instance;
		}
	}
}
