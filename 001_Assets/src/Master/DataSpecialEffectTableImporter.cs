/*
 * Builds a DataSpecialEffectRow from a row's quote-stripped first column and its second column
 * parsed with int.Parse.
 */
using System;

public class DataSpecialEffectTableImporter : AbstractTableImporter<DataSpecialEffectRow>
{	
		protected override DataSpecialEffectRow CreateDataRow(string[] words)
		{
				return new DataSpecialEffectRow(
						words[0].Replace("\"",string.Empty)	,
						int.Parse(words[1])	);
		}
}
