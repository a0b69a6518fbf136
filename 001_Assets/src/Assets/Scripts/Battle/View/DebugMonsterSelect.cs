/// <summary>
/// Holds the toggle buttons that AttackMonsterTest reads by index to choose which monster panels
/// attack.
/// </summary>
public class DebugMonsterSelect : UnityEngine.MonoBehaviour {
	public DebugButtonOnOff[] Buttons;
}
