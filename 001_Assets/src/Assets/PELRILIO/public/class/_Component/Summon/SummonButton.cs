/*
 * Shows one summon option's label, its price with a coin icon or a free marker, and any discount
 * percentage. Taps forward that price info to the summon menu, and do nothing until Setup has run.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class SummonButton : MonoBehaviour
{
	public GameObject priceContainer;
	public SpriteText value;
	public SimSprite coin;

	public SpriteText label;

	public SimSprite discountSprite;
	public SpriteText discountText;
	public SpriteText freeText;

	public MessageSummonPriceInfo priceInfo { get; private set; }

	void OnTap()
	{
		if (priceInfo != null)
		{
			SummonMenu.Instance.OnSummonButton(priceInfo);
		}
	}

	public void Setup(MessageSummonPriceInfo _priceInfo)
	{
		priceInfo = _priceInfo;

		{
			// Counts above one use the multiple-summon format with the count; otherwise the
			// single-summon text is shown.
			if (1 < _priceInfo.Count)
			{
				label.Text = string.Format(StaticMessage.GetMessage("$_SUMMON_MULTIPLE"), _priceInfo.Count);
			}
			else
			{
				label.Text = StaticMessage.GetMessage("$_SUMMON_ONE");
			}
		}

		bool isFree = _priceInfo.Price == 0;

		// Stateを無料かどうかで決める
		freeText.gameObject.SetActive(isFree);
		priceContainer.SetActive(!isFree);

		if (!isFree)
		{
			// ゴールドだったらiOSもAndroidもコイン表示
			coin.SetState( GetCoinStateFromType(_priceInfo.ResourceType) );

			// 値段
			value.Text = CommonUtils.FormatNumber(_priceInfo.Price);
			// Centres the price by moving the container left by half of the text width plus 8.
			float width = 8f + value.GetWidth(value.Text);
			priceContainer.transform.localPosition = new Vector3(-width / 2, priceContainer.transform.localPosition.y, priceContainer.transform.localPosition.z);
		}

		// 割引率
		bool hasDiscount = !isFree && 0 < _priceInfo.FullPrice && _priceInfo.FullPrice > _priceInfo.Price;
		if (hasDiscount)
		{
			// For example, Price 250 and FullPrice 300 give r of about 0.167, shown as 17.
			float r = 1.0f - ((float)_priceInfo.Price / (float)_priceInfo.FullPrice);
			discountText.Text = string.Format(StaticMessage.GetMessage("$_SUMMON_DISCOUNT"), Mathf.RoundToInt(r * 100));
		}
		discountSprite.gameObject.SetActive(hasDiscount);
	}

	public static int GetCoinStateFromType(int resourceType)
	{
		// Six listed resource types map to states 1 to 6; 100 and any unlisted type give 0.
		int state = 0;

		switch (resourceType)
		{
			case 101: state = 1; break;
			case 103: state = 2; break;
			case 102: state = 3; break;
			case 106: state = 4; break;
			case 203: state = 5; break;
			case 206: state = 6; break;
			case 100:
			default:
				break;
		}

		return state;
	}
}
