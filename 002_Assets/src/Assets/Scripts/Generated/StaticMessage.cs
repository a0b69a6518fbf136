/*
 * Loads a tab-separated translation resource for one language into a static dictionary, then
 * resolves "$_"-prefixed keys against it. Init must run before GetMessage is given a key, because
 * translations starts null. Strings without the prefix pass through unchanged. Keys missing from
 * the table come back with the prefix removed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//------------------------------------------------
// 多言語対応用.
//

public class StaticMessage {
	#region プロパティ（任意で変数に登録）
	private const string EMPTY_STRING = "";
	private const string KEY_PREFIX = "$_";
	#endregion プロパティ（任意で変数に登録）
	
	//------------------------------------------------
	//
	public StaticMessage() {}
	static Dictionary<string, string> translations = null;
	private static char[] LINE_DELIMITERS = { '\n' };
	private static char[] WORD_DELIMITERS = { '\t' };
	//------------------------------------------------
	//
	public static bool IsMessageKey(string key) {
		//入力チェック.
		if( string.IsNullOrEmpty(key) ) {
			return false;
		}
		if( key.StartsWith(KEY_PREFIX) ) {
			return true;
		}
		return false;
	}
	//------------------------------------------------
	//
	public static string GetMessage( string key ){
		string text = key;
		// キーのみ翻訳文字列が必須なので確認する
		if( IsMessageKey(key) ){
			// Throws NullReferenceException if Init has not run and the key has the prefix.
			if( translations.ContainsKey(key) ){
				text = translations[key];
			} else {
				// Replace removes every "$_" in the text, not just the leading one, so an
				// untranslated "$_A$_B" returns "AB".
				text = text.Replace( KEY_PREFIX, string.Empty );
			}
		}
		return text;
	}
	///
	/// 多言語対応用.
	/// Describe message key and language name to process.
	/// <summary>public void Init.</summary>
	/// <param name="lang">LANG.</param>
	public static void Init(string lang) {
		// Each call replaces the whole dictionary. Switching language drops all old entries, and a
		// missing resource leaves the table empty, so every key falls back to its stripped form.
		translations = new Dictionary<string, string>();
		
		// A lang of "JA" loads "translations_ja". This line runs before the try block, so a null
		// lang throws out of Init after the table has already been emptied.
		string fileName = "translations_" + lang.ToString().ToLower();
		int lineNum = 0;
		try {
			TextAsset asset = Resources.Load(fileName) as TextAsset;
			if( asset != null ){
				// Lines are split only on '\n'. A '\r' before it stays at the end of that line's
				// last column.
				string[] lines = asset.text.Split(LINE_DELIMITERS);
				
				foreach (string l in lines) {
					lineNum++;
					if (string.IsNullOrEmpty(l))
						continue;
					
					string[] words = l.Split(WORD_DELIMITERS);
					// Column one is the key and column two the text, with any extra columns
					// ignored. A line with only a key maps to string.Empty, and a later duplicate
					// key overwrites an earlier one. The two-character sequence backslash-n
					// becomes a real newline, so "$_OK\tDone\\nNow" stores "Done", a newline, then
					// "Now".
					translations[words[0]] = words.Length < 2 ? string.Empty : words[1].Replace("\\n","\n");
				}
			}
		} catch (Exception e) {
			// lineNum names the line that failed. Entries parsed before that line stay in the
			// table.
			Debug.LogError("Error importing " + fileName + " on line " + lineNum);
			Debug.LogError(e.ToString());
		}
	}
}
