using System;

public class DataMonsterTableImporter : AbstractTableImporter<DataMonsterRow>
{
		protected override DataMonsterRow CreateDataRow(string[] words)
		{
				return new DataMonsterRow(
						int.Parse(words[0])	,
						int.Parse(words[1])	,
						int.Parse(words[2])	,
						int.Parse(words[3])	,
						int.Parse(words[4])	,
						int.Parse(words[5])	,
						int.Parse(words[6])	,
						int.Parse(words[7])	,
						int.Parse(words[8])	,
						int.Parse(words[9])	,
						int.Parse(words[10])	,
						int.Parse(words[11])	,
						int.Parse(words[12])	,
						int.Parse(words[13])	,
						int.Parse(words[14])	,
						int.Parse(words[15])	,
						int.Parse(words[16])	,
						int.Parse(words[17])	,
						int.Parse(words[18])	,
						int.Parse(words[19])	,
						words[20].Replace("\"",string.Empty)	,
						words[21].Replace("\"",string.Empty)	,
						words[22].Replace("\"",string.Empty)	,
						int.Parse(words[23])	,
						int.Parse(words[24])	,
						int.Parse(words[25]))	;
		}
}
