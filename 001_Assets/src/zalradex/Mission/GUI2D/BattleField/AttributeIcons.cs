/*
 * Shows one elemental attribute icon out of six sprites and can make it blink. SetVisible hides
 * every icon, shows the one that GetIconByAttribute maps to, and stores its number in
 * EnableAttribute. FixedUpdate then either toggles that icon each time the timer runs out or keeps
 * it shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttributeIcons : MonoBehaviour
{
	public SimSprite attrFire;
	public SimSprite attrWater;
	public SimSprite attrTree;
	public SimSprite attrLight;
	public SimSprite attrShadow;
	public SimSprite attrNothing;

	public int EnableAttribute = 0;
	public bool Flash = false;

	public List<SimSprite> Icons = new List<SimSprite>();

	public float timer = 0f;

	/// <summary>
	/// Fills Icons so that HideAll can reach every sprite.
	/// </summary>
	private void Awake()
	{
		Icons.Add(attrFire);
		Icons.Add(attrWater);
		Icons.Add(attrTree);
		Icons.Add(attrLight);
		Icons.Add(attrShadow);
		Icons.Add(attrNothing);
	}
	private void FixedUpdate()
	{
        if (!MissionGlobal.IsEnable) { return; }
		// The timer counts down on every step and is refilled to 0.5 s once it reaches zero or
		// below, so a flashing icon flips about twice a second.
		timer -= Time.deltaTime;
		if (Flash)
		{
			if (timer <= 0f)
			{
				SimSprite icon = this.GetIconByAttribute(EnableAttribute);
				if (icon != null)
				{
					icon.gameObject.SetActive(!icon.gameObject.activeSelf);
				}
			}
		}
		else
		{
            SimSprite icon = this.GetIconByAttribute(EnableAttribute);
            if (icon == null) { return; }
            if (!icon.gameObject.activeSelf)
            {
                icon.gameObject.SetActive(true);
            }
		}
		if (timer <= 0f)
		{
			timer = 0.5f;
		}
	}

	public void HideAll()
	{
		for (int i = 0; i < Icons.Count; i++)
		{
			Icons[i].gameObject.SetActive(false);
		}
	}
	public void SetVisible(int attribute, bool visible)
	{
		HideAll();
		if (visible)
		{
			SimSprite icon = GetIconByAttribute(attribute);
			if (icon != null)
			{
				icon.gameObject.SetActive(true);
				// EnableAttribute changes only when a sprite exists for the number, so an unmapped
				// value leaves the previous attribute in place.
				this.EnableAttribute = attribute;
			}
		}
	}

	/// <summary>
	/// Numbers 1 to 6 map to fire, water, tree, light, shadow and nothing; any other value returns
	/// null.
	/// </summary>
	public SimSprite GetIconByAttribute(int attribute)
	{
		switch (attribute)
		{
			case 1:
				return this.attrFire;
			case 4:
				return this.attrLight;
			case 6:
				return this.attrNothing;
			case 5:
				return this.attrShadow;
			case 3:
				return this.attrTree;
			case 2:
				return this.attrWater;
		}
		return null;
	}
}
