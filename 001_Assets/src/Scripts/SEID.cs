/*
 * Names the sound effect ids and maps each to the cue name played for it. The constants run from 0
 * to 26; the cue table exists only after CreateTable has run.
 */
using System.Collections.Generic;

using UnityEngine;

static class SeID
{
	public const int Option = 0;
	public const int Attack = 1;
	public const int Coin = 2;
	public const int CoinGet = 3;
	public const int CriticalHit = 4;
	public const int EnemyAttack = 5;
	public const int EnemyHit = 6;
	public const int Heal = 7;
	public const int Hit = 8;
	public const int Skill = 9; 
	public const int WinBattle = 10; 
	public const int BallGet = 11;
	public const int Lose = 12;
	public const int Warning = 13;
	public const int Decide = 14;
	public const int Cancel = 15;
	public const int RaidWarning = 16;
	public const int BallBreak = 17;
	public const int Gacha = 18;
	public const int Fusion = 19;
	public const int GrowBar = 20;
	public const int QuizWin = 21;
	public const int QuizLose = 22;
	public const int RankUp = 23;
	public const int Lucky = 24;
	public const int RareMonster = 25;
	public const int BombGet = 26;
	
	/// <summary>
	/// Stays null until CreateTable is called; each call replaces it with a fresh dictionary.
	/// </summary>
	public static Dictionary<int, string> CueNameTable { get; private set; }

	public static void CreateTable()
	{
		// Add throws on a repeated key, so every id constant must be distinct.
		CueNameTable = new Dictionary<int, string>();

		// Option and Attack share one cue name, so two ids can play the same sound.
		CueNameTable.Add(Option, "se_attack");
		CueNameTable.Add(Attack, "se_attack");
		CueNameTable.Add(Coin, "se_coin");
		CueNameTable.Add(CoinGet, "se_coinget");
		CueNameTable.Add(CriticalHit, "se_criticalhit");
		CueNameTable.Add(EnemyAttack, "se_enemy_attack");
		CueNameTable.Add(EnemyHit, "se_enemy_hit");
		CueNameTable.Add(Heal, "se_heal");
		CueNameTable.Add(Hit, "se_hit");
		CueNameTable.Add(Skill, "se_skill");
		CueNameTable.Add(WinBattle, "se_winbattle");
		CueNameTable.Add(BallGet, "se_ballget");
		CueNameTable.Add(Lose, "se_lose");
		CueNameTable.Add(Warning, "se_warning");
		// Some cue names differ from their id names: Decide plays "se_tap", Fusion plays
		// "se_gousei" and GrowBar plays "se_grow".
		CueNameTable.Add(Decide, "se_tap");
		CueNameTable.Add(Cancel, "se_cancel");
		CueNameTable.Add(RaidWarning, "se_raidwarning");
		CueNameTable.Add(BallBreak, "se_ballbreak");
		CueNameTable.Add(Gacha, "se_gacha");
		CueNameTable.Add(Fusion, "se_gousei");
		CueNameTable.Add(GrowBar, "se_grow");
		CueNameTable.Add(QuizWin, "se_quizwin");
		CueNameTable.Add(QuizLose, "se_quizlose");
		CueNameTable.Add(RankUp, "se_rankup");
		CueNameTable.Add(Lucky, "se_lucky");
		CueNameTable.Add(RareMonster, "se_raremonster");
		CueNameTable.Add(BombGet, "se_bombget");
	}
}
