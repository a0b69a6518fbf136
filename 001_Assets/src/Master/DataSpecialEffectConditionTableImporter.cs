/*
 * Builds a DataSpecialEffectConditionRow from a row's first two columns: the first with double
 * quotes removed, the second parsed as an int.
 */
using System;

public class DataSpecialEffectConditionTableImporter : AbstractTableImporter<DataSpecialEffectConditionRow>
{	
		protected override DataSpecialEffectConditionRow CreateDataRow(string[] words)
		{
				return new DataSpecialEffectConditionRow(						
						words[0].Replace("\"",string.Empty)	,
						int.Parse(words[1]));
		}
}
