/*
 * Sprite component whose animation states come from an inspector-set TextureAnim array that is
 * also exposed through the States override. Start switches to defaultState when that index falls
 * inside the array, and SetStateByName finds a state by its name. The Transitions override always
 * reports null.
 */
using UnityEngine;

public class SimSprite : AutoSpriteControlBase {
    public int defaultState;
    public TextureAnim[] states;

    public override void Start() {
       base.Start();

       // An out-of-range defaultState, such as -1 or any value >= states.Length, leaves the state
       // as base.Start set it.
       if (this.defaultState >= 0 && this.defaultState < this.states.Length) {
            this.SetState(this.defaultState);
       }
    }

    public override TextureAnim[] States {
        get { return states; }
        set { states = value; }
    }

    public void SetStateByName(string stateName){
        int i;
        // Linear search in array order, so with duplicate names the first match wins. If no name
        // matches, a warning is logged, which appears only in the editor.
        for(i = 0; i < this.states.Length ; i ++){
            if( this.states[i].name ==  stateName) {
                this.SetState(i);
                return;
            }
        }
        Debug.LogWarning("Warning: Invalid State name:" + stateName);
    }

    public override EZTransitionList[] Transitions {
	    // Always returns null, and assignments are discarded.
	    get { return null; }
	    set {}
    }
}
