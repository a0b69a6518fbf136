/*
 * Fills ten jewel slots in order, one per collected red or blue sphere. AddCount uses the first
 * slot not yet used; once all ten are used, further drops are ignored. A drop of any other type
 * stops at the first free slot without filling it. The list is built in Start, so AddCount before
 * Start does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class JewelCounterPanel : MonoBehaviour
{
	public JewelCounter counter00;
	public JewelCounter counter01;
	public JewelCounter counter02;
	public JewelCounter counter03;
	public JewelCounter counter04;
	public JewelCounter counter05;
	public JewelCounter counter06;
	public JewelCounter counter07;
	public JewelCounter counter08;
	public JewelCounter counter09;

	private List<JewelCounter> counters = new List<JewelCounter>();



	public void AddCount(DropObjectType drop)
	{
		for (int i = 0; i < counters.Count; i ++)
		{
			JewelCounter c = counters[i];

			if(! c.IsUseCounter())
			{
				if (drop == DropObjectType.SphereRed)
				{
					c.ActiveRed();
				}
				else if (drop == DropObjectType.SphereBlue)
				{
					c.ActiveBlue();
				}
				break;
			}
		}
	}



	private void Start()
	{
		counters.Add(counter00);
		counters.Add(counter01);
		counters.Add(counter02);
		counters.Add(counter03);
		counters.Add(counter04);
		counters.Add(counter05);
		counters.Add(counter06);
		counters.Add(counter07);
		counters.Add(counter08);
		counters.Add(counter09);
	}
}
