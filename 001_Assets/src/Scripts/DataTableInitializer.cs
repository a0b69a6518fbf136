/*
 * Builds the static data tables in two phases, and OnApplicationBegin has to run first because
 * DataTableUtility.CreateDictionary reads the item and tip tables it creates. OnGameBegin builds
 * the rest once per reload.
 */
using UnityEngine;

public static class DataTableInitializer
{
	public static bool IsGameReady { get; private set; }

	public static void OnApplicationBegin()
	{
		LangResultCode.CreateTable();
		DataItemTable.CreateTable();
		DataTipTable.CreateTable ();
		DataTextureAtlasTable.CreateTable ();
	}

	public static void OnGameBegin()
	{
		if (IsGameReady) {
			return;
		}
		IsGameReady = true;

		DataSynthesisKindTable.CreateTable();
		DataSynthesisLevelTable.CreateTable();
		DataSynthesisPropertyTable.CreateTable();
		DataSynthesisRarityTable.CreateTable();
		DataSynthesisTransCoinTable.CreateTable();

		MonsterLevelMaxTable.Create();

		DataTableUtility.CreateDictionary();
	}

	public static void RequestReload()
	{
		// Only clears the flag, so the next OnGameBegin rebuilds every game table and dictionary.
		IsGameReady = false;
	}
}
