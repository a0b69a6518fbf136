using System;

public class DataPlayerRankTableImporter : AbstractTableImporter<DataPlayerRankRow>
{
		protected override DataPlayerRankRow CreateDataRow(string[] words)
		{
				return new DataPlayerRankRow(
						int.Parse(words[0])	,
						int.Parse(words[1])	,
						int.Parse(words[2])	,
						int.Parse(words[3])	,
						int.Parse(words[4])	,
						int.Parse(words[5])	,
						int.Parse(words[6])	,
						int.Parse(words[7])	,
						int.Parse(words[8]))	;
		}
}
