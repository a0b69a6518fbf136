/*
 * Advances an angle three units per second and exposes its sine as pulsing Alpha.
 */
using UnityEngine;

public class MonsterIconBannerColor {

	public float Alpha { get; private set; }

	private float euler = 0f;

	public void Update( float deltaTime ) {
		this.euler += 3f * deltaTime;
		if( this.euler > 360f ) {
			this.euler -= 360f;
		}
		this.Alpha = Mathf.Sin( this.euler );
	}
}
