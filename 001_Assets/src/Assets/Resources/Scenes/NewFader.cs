/*
 * Screen dimmer driven by a small state machine. FadeOut raises the overlay alpha to 0.8 and
 * scales the fence to full size, while FadeIn lowers the alpha to 0 and shrinks the fence to
 * nothing. Each state returns to idle when it reaches its limit. At 4 alpha per second, a full
 * fade takes 0.2 seconds.
 */
using UnityEngine;

public class Fader : MonoBehaviour
{
	private const int fadeIn = 0;
	private const int fadeOut = 1;
	private const int fadeIdle = 2;

	public SimpleSprite fadeSprite;
	public GameObject fence;
	private UnityEngine.Color fadeColor = new UnityEngine.Color(0f, 0f, 0f, 0f);

	private TinyFsmController fsm;

	// Use this for initialization
	private void Start ()
	{
		fadeSprite.SetColor(fadeColor);
		fence.transform.localScale = Vector3.zero;

		//
		// FSM Component Initialize
		//
		fsm = new TinyFsmController(this);

		fsm.Add(fadeOut, () => new FadeOutState());
		fsm.Add(fadeIn, () => new FadeInState());
		// The idle state has no object, so nothing is updated while idle.
		fsm.Add(fadeIdle, () => null);

		fsm.SetActivity(fadeIdle);
	}

	// Update is called once per frame
	private void Update ()
	{
		fsm.Update();
	}

	private class FadeInState : TinyFsmState
	{
		public override void Update(float deltaTime){
			// Context is cast to Fader; any other context makes the state do nothing.
			var fader = Context as Fader;
			if (fader != null) {
                fader.fadeColor.a -= 4f * deltaTime;

                // Clamping keeps alpha from dropping below 0 when one frame's step overshoots.
                fader.fadeColor.a = Mathf.Max(0f, fader.fadeColor.a);
				fader.fadeSprite.SetColor(fader.fadeColor);
				if (fader.fadeColor.a <= 0f){
					SetActivity(fadeIdle);
				}
			}
		}
	}
	
	private class FadeOutState : TinyFsmState
	{
		public override void Update(float deltaTime){
			var fader = Context as Fader;
			if (fader != null) {
				fader.fadeColor.a += 4f * deltaTime;
				fader.fadeColor.a = Mathf.Min(0.8f, fader.fadeColor.a);
				fader.fadeSprite.SetColor(fader.fadeColor);
				if (fader.fadeColor.a >= 0.8f){
					SetActivity(fadeIdle);
				}
			}
		}
	}

	public void FadeIn() {
		fence.transform.localScale = Vector3.zero;
		fsm.SetActivity(fadeIn);
	}

	public void FadeOut() {
		fence.transform.localScale = Vector3.one;
		fsm.SetActivity(fadeOut);
	}
}
