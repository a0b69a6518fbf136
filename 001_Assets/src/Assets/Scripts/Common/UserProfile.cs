/*
 * Holds the device's account identity (a uuid and a numeric user identifier) and a
 * terms-of-service flag, all stored in PlayerPrefs. Load fills the fields from PlayerPrefs, Save
 * writes and flushes them, and DeleteAll removes them.
 */
using System;
using UnityEngine;

public class UserProfile
{
	public UserProfile()
	{
	}

	public long userIdentifier;
	public string uuid = string.Empty;

	/// <summary>
	/// Reads the stored identifier from PlayerPrefs, not from the field. It is padded to 12 digits
	/// and split into groups of four after a localized label, so 123456789 gives
	/// "label:0001-2345-6789". Results longer than 12 characters, such as negatives, and parse
	/// failures give an empty string.
	/// </summary>
	public string FormattedUserIdentifier
	{
		get
		{
			string ret = string.Empty;

			try 
			{
				string identifier = PlayerPrefs.GetString("userIdentifier", string.Empty);
				if (!string.IsNullOrEmpty(identifier))
				{
					long longIdentifier = long.Parse(identifier);
					string input = string.Format ("{0:D12}", longIdentifier);

					char[] charFormattedIdentifier = input.ToCharArray();

					if (charFormattedIdentifier.Length == 12)
					{
						System.Text.StringBuilder sb = new System.Text.StringBuilder();

						sb.Append (StaticMessage.GetMessage ("$_MIGRATION_GAMEID"));
						sb.AppendFormat (":{0}{1}{2}{3}", charFormattedIdentifier [0], charFormattedIdentifier [1], charFormattedIdentifier [2], charFormattedIdentifier [3]);
						sb.AppendFormat ("-{0}{1}{2}{3}", charFormattedIdentifier [4], charFormattedIdentifier [5], charFormattedIdentifier [6], charFormattedIdentifier [7]);
						sb.AppendFormat ("-{0}{1}{2}{3}", charFormattedIdentifier [8], charFormattedIdentifier [9], charFormattedIdentifier [10], charFormattedIdentifier [11]);

						ret = sb.ToString ();
					}
				}
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
			}

			return ret;
		}

	}

	/// <summary>
	/// Returns true only when both keys exist, both are non-empty and the identifier parses. If
	/// parsing fails, uuid has already been assigned even though the method returns false.
	/// </summary>
	public bool Load()
	{
		bool ret = false;
		try
		{
			if (!PlayerPrefs.HasKey("uuid") || !PlayerPrefs.HasKey("userIdentifier"))
			{
				return false;
			}

			string getUuid = PlayerPrefs.GetString("uuid");
			string getUserIdentifier = PlayerPrefs.GetString("userIdentifier");

			if (getUuid.Equals(string.Empty) || getUserIdentifier.Equals(string.Empty))
			{
				return false;
			}

			uuid = getUuid;
			userIdentifier = long.Parse(getUserIdentifier);

			ret = true;
		}
		catch (Exception e)
		{
			Debug.Log(e.ToString());
		}
		return ret;
	}

	/// <summary>
	/// Writes the values without flushing; Save adds PlayerPrefs.Save.
	/// </summary>
	public void SetToPlayerPrefs()
	{
		PlayerPrefs.SetString("uuid", uuid);
		PlayerPrefs.SetString("userIdentifier", userIdentifier.ToString());
	}

	public void Save()
	{
		SetToPlayerPrefs();
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Also removes the terms-of-service flag, so IsTOSConfirmed is false afterwards.
	/// </summary>
	public void DeleteAll()
	{
		PlayerPrefs.DeleteKey("uuid");
		PlayerPrefs.DeleteKey("userIdentifier");
		PlayerPrefs.DeleteKey("confirmTOS");
		PlayerPrefs.Save();

		// also reset UniRate
		UniRateObserver.Instance.Reset();
	}

	/// <summary>
	/// Empty when either value is unset; a user identifier of 0 counts as unset.
	/// </summary>
	public bool IsEmpty()
	{
		return (string.IsNullOrEmpty(uuid) || userIdentifier == 0);
	}

	public bool IsTOSConfirmed()
	{
		return (PlayerPrefs.GetInt("confirmTOS", 0) == 1);
	}

	public void TOSConfirmed()
	{
		PlayerPrefs.SetInt("confirmTOS", 1);
		PlayerPrefs.Save();
	}
}
