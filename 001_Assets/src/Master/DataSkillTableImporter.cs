/*
 * Turns one split skill-table row into a DataSkillRow: columns 0, 2 and 5 to 8 go through
 * int.Parse, which throws on non-numeric text, and columns 1, 3 and 4 have every double quote
 * removed.
 */
using System;

public class DataSkillTableImporter : AbstractTableImporter<DataSkillRow>
{
		protected override DataSkillRow CreateDataRow(string[] words)
		{
				return new DataSkillRow(
						int.Parse(words[0])	,
						words[1].Replace("\"",string.Empty)	,
						int.Parse(words[2])	,
						words[3].Replace("\"",string.Empty)	,
						words[4].Replace("\"",string.Empty)	,
						int.Parse(words[5])	,
					int.Parse(words[6])	,
					int.Parse(words[7])	,
					int.Parse(words[8]))	;
		}
		
}
