using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The English message table (Resources/translations_en.txt, the one Observer loads here) against the game's own files:
// every "$_" key they name has a line, and each message the code formats gets the placeholders its caller fills.
public class TranslationTests
{
	[Fact]
	public void EveryMessageKeyHasEnglishTextWithThePlaceholdersItsCallerFills()
	{
		TestPlayer.Start();
		StaticMessage.Init("en");
		string root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "DragonFever.sln")))
			root = Path.GetDirectoryName(root);
		var sources = new[] { "001_Assets", "002_Assets" }
			.SelectMany(d => Directory.GetFiles(Path.Combine(root, d), "*.cs", SearchOption.AllDirectories))
			.Concat(Directory.GetFiles(Path.Combine(root, "Resources"), "data_*.txt"))
			.Select(File.ReadAllText).ToList();
		var lines = File.ReadAllLines(Path.Combine(UnityPlayer.ResourcesFolder, "translations_en.txt")).Select(l => l.Split('\t')[0]).ToHashSet();

		// Keys as literals; a prefix the code composes with an id ("$_MONSTER_NAME_" + id) ends with '_'.
		var missing = sources.SelectMany(s => Regex.Matches(s, "\"(\\$_[A-Z0-9_]*)").Select(m => m.Groups[1].Value))
			.Where(k => !k.EndsWith("_") && !lines.Contains(k)).Distinct().ToList();
		Assert.Empty(missing);

		// string.Format(StaticMessage.GetMessage("$_KEY"), a, b ...): the text takes exactly {0}, {1} ... for a, b ...
		var wrong = sources.SelectMany(s => Regex.Matches(s, "Format\\s*\\(\\s*StaticMessage\\.GetMessage\\s*\\(\\s*\"(\\$_[A-Z0-9_]+)\"\\s*\\)")
				.Select(m => (key: m.Groups[1].Value, args: Arguments(s, m.Index + m.Length))))
			.Where(c => !Fills(StaticMessage.GetMessage(c.key), c.args)).Select(c => c.key + " with " + c.args).Distinct().ToList();
		Assert.Empty(wrong);
	}

	static bool Fills(string text, int args)
	{
		var values = Enumerable.Range(0, args).Select(i => (object)("<" + i + ">")).ToArray();
		try { return values.All(v => string.Format(text, values).Contains((string)v)); }
		catch (FormatException) { return false; }
	}

	/// <summary>The arguments after the format, up to the call's closing parenthesis.</summary>
	static int Arguments(string s, int i)
	{
		int depth = 1, args = 0;
		for (; depth > 0; i++)
		{
			char c = s[i];
			if (c == '"' || c == '\'')
				for (i++; s[i] != c; i++) { if (s[i] == '\\') i++; }
			else if (c == '(' || c == '[' || c == '{') depth++;
			else if (c == ')' || c == ']' || c == '}') depth--;
			else if (c == ',' && depth == 1) args++;
		}
		return args;
	}
}
