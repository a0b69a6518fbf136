/*
 * Sets the icon sprite's state by the name in the item's data row; an unknown resource type leaves
 * the sprite unchanged.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class ItemIcon : MonoBehaviour
{
    public SimSprite icon;

	public void Setup(int resType) {
		DataItemRow itemData = DataTableUtility.GetItemRow(resType);
		if(itemData == null) {
			return;
		}
		
		icon.SetStateByName(itemData.icon_file_name);
	}
}
