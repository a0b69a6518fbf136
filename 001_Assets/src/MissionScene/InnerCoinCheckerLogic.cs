/*
 * Searches the stage pool for active CoinMulti coins that lie mostly inside fixed world-space
 * boxes and releases them. Each coin is sampled as an 8×8 grid of points on its local plane, moved
 * into world space, and the share of points inside a box decides the release.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * スクレイパーで掻き出されないコインを予防
 */
public class InnerCoinCheckerLogic {
	private List<Box> Boxies = new List<Box>();
	
	/// <summary>
	/// One scratch grid is refilled for every coin checked.
	/// </summary>
	private Coin TmpCoin = new Coin();
	
	public InnerCoinCheckerLogic() {
		// A single box centered at y -2.6 that is 8 wide, 5 high and 10 deep.
		this.Boxies.Add(new Box(new Vector3(0,  -2.6f,  0),  8.0f,  2 * 2.5f,  10.0f));
	}
	
	public void CleanUpInnerCoins() {
		List<AbstractDropObject> ADOs = MissionGlobal.Stage.Stage3D.DropObjectPool.GetAllObject();
		for(int i = 0; i < ADOs.Count; i++) {
			AbstractDropObject ado = ADOs[i];
			if(!ado.gameObject.activeSelf) {
				continue;
			}
			if(!CoinMulti.IsCoin(ado.GetDropObjectType())) {
				continue;
			}
			CoinMulti c = ado as CoinMulti;
			if(c == null) {
				continue;
			}
			TmpCoin.SetUpPosition(c);
			for(int j = 0; j < this.Boxies.Count; j++) {
				Box box = this.Boxies[j];
				float ratio = box.InnerRatio(this.TmpCoin);
				// Ratios from 0.1 to 0.3 move on to the next box without releasing. Above 0.3 the
				// coin is released; e.g. 20 of 64 points gives 0.3125 and releases, while 19 gives
				// about 0.297 and does not.
				if(ratio < 0.1f) {
					continue;
				}
				if(ratio > 0.3f) {
					c.ReleaseInstance();
					break;
				}
			}
		}
	}
	
	private class Coin {
		public const int PointNum = 8;
		
		public const int PointNumTotal = 8 * 8;
		
		public const float IntervalLength = 0.2f;
		
		public Vector3[] Collids = new Vector3[Coin.PointNumTotal];
		
		public Coin() {
			for(int i = 0; i < Coin.PointNumTotal; i++) {
				this.Collids[i] = new Vector3();
			}
		}
		
		public void Reset() {
			int i = 0;
			for(int j = 0; j < Coin.PointNum; j++) {
				// Local offsets run from -0.7 to 0.7 in steps of 0.2: index 0 gives -0.8 + 0.1 and
				// index 7 gives 0.6 + 0.1.
				float x = (j - 4) * Coin.IntervalLength + 0.1f;
				for(int k = 0; k < Coin.PointNum; k++) {
					float z = (k - 4) * Coin.IntervalLength + 0.1f;
					this.Collids[i].Set(x, 0 , z);
					i++;
				}
			}
		}
		
		public void SetUpPosition(CoinMulti c)
		{
			// Reset must run first because the previous call replaced Collids with world
			// positions.
			this.Reset();
			Matrix4x4 mat = c.transform.localToWorldMatrix;
			int index = 0;
			for(int i = 0; i < PointNum; i++) {
				for(int j = 0; j < PointNum; j++) {
					Vector3 conv = mat.MultiplyPoint3x4(this.Collids[index]);
					this.Collids[index].Set(conv.x, conv.y, conv.z);
					index++;
				}
			}
		}
	}
	
	private class Box {
		public Vector3 Center = new Vector3();
		public float Width;
		public float Height;
		public float Depth;
		
		public Box(Vector3 c, float w, float h, float d) {
			this.Center = c;
			this.Width = w;
			this.Height = h;
			this.Depth = d;
		}
		
		public float InnerRatio(Coin c) {
			int innerCount = 0;
			for(int i = 0; i < Coin.PointNumTotal; i++) {
				Vector3 point = c.Collids[i];
				// Bounds are inclusive on all six faces.
				if(	this.Center.x - this.Width * 0.5f <= point.x && point.x <= this.Center.x + this.Width * 0.5f &&
						this.Center.y - this.Height * 0.5f <= point.y && point.y <= this.Center.y + this.Height * 0.5f &&
						this.Center.z - this.Depth * 0.5f <= point.z && point.z <= this.Center.z + this.Depth * 0.5f
				) {
					innerCount++;
				}
			}
			return (float)innerCount / Coin.PointNumTotal;
		}
	}
}
