/*
 * Shows a monster's skill icons in five groups. Each group cycles every two seconds through the
 * icons currently marked visible. SyncIconExtendObject keeps each icon's particle effect or text
 * label matched to whether the icon is active. SetVisible marks icons by GameObject name in every
 * group and restarts their rotation. PopIcon shows a single icon, moves this object to z -57 and
 * freezes rotation until UnPopIcon restores the position and lets each group switch on the next
 * frame. Each IconGroup calls back into its owner on every activation change, and every frame for
 * its current icon.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillIcons : MonoBehaviour {
	
	public SimSprite[] IconGroup0;
	public SimSprite[] IconGroup1;
	public SimSprite[] IconGroup2;
	public SimSprite[] IconGroup3;
	public SimSprite[] IconGroup4;
	
	public SimSprite Chameleon;
	/// <summary>
	/// Rotation angle of the Chameleon icon around z, in degrees.
	/// </summary>
	private float ChameleonR;
	
	public SimSprite	UpBig;
	public SimSprite	DownBig;
	public SimSprite	PowerUpOnDamaged;
	public GameObject	EffectAnger;
	
	public SimSprite 	Shield;
	public ParticleParentManual	EffectShield;
	
	public SimSprite	GoldThief;
	public SpriteText	GoldThiefText;
	
	public SimSprite	TimerBomb;
	public SpriteText	TimerBombText;
	
	public SimSprite	TimerHeal;
	public SpriteText	TimerHealText;
	
	public SimSprite	Sleep;
	public SpriteText	SleepText;
	
	public SimSprite	IconPop;

	public AbstractMonsterPanel2D	ParentPanel;

	private Vector3 posPop = new Vector3(0,0,-57);
	private Vector3 posOrg;

	private List<IconGroup>		IconGroups = new List<IconGroup>();

	#region MonoBehaviour method
	
	private void Awake() {
		// The groups are built in Awake, so the HideAll call in Start already finds them.
		IconGroups.Add(new IconGroup(this, IconGroup0));
		IconGroups.Add(new IconGroup(this, IconGroup1));
		IconGroups.Add(new IconGroup(this, IconGroup2));
		IconGroups.Add(new IconGroup(this, IconGroup3));
		IconGroups.Add(new IconGroup(this, IconGroup4));
		if(EffectShield != null) {
			EffectShield.SetAutoStart(false);
		}
		if(UpBig != null) {
			UpBig.animation.wrapMode = WrapMode.Loop;
		}
		if(DownBig != null) {
			DownBig.animation.wrapMode = WrapMode.Loop;
		}
	}
	
	// Use this for initialization
	private void Start () {
		HideAll();
		// PopIcon reads this again, so the value saved here only matters until the first pop.
		posOrg = transform.localPosition;
		if(EffectAnger != null) {
			EffectAnger.particleEmitter.emit = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!MissionGlobal.IsEnable) {
			return;
		}
		// Any non-null IconPop stops rotation, including one assigned in the inspector.
		if(IconPop != null) {
			return; //ローテーションを止める
		}
		//表示制御用ローテーション
		//２秒おきに切り替え
		for(int i = 0; i < IconGroups.Count; i++) {
			IconGroups[i].RotateOnUpdate();
		}
	}
#endregion

#region public method
	/**
	 * 名前で指定したアイコンの表示対象を変更する
	 */
	public void SetVisible(string name, bool visible) {
		for(int i = 0; i < IconGroups.Count; i++) {
			IconGroups[i].SetVisible(name, visible);
		}
	}
	
	/**
	 * 名前で指定したアイコンを取得する
	 */
	public SimSprite GetIcon(string name) {
		for(int i = 0; i < IconGroups.Count; i++) {
			SimSprite icon = IconGroups[i].GetIcon(name);
			if(icon != null) {
				return icon;
			}
		}
		return null;
	}
	
	/**
	 * すべてのアイコンを非表示にする
	 */
	public void HideAll() {
		for(int i = 0; i < IconGroups.Count; i++) {
			IconGroups[i].HideAll();
		}
	}
	
	/**
	 * 指定アイコンをポップアップ表示する。ポップアップ中なら無視
	 */
	public void PopIcon(string name) {
		if(IconPop != null) {
			return;
		}
		// When no group has an icon with this name, IconPop stays null and nothing else changes.
		IconPop = GetIcon(name);
		if(IconPop == null){
			return;
		}
		HideAll();
		IconPop.gameObject.SetActive(true);
		// Reading the position again here makes UnPopIcon go back to where the object was at pop
		// time.
		posOrg = transform.localPosition;
		posPop.Set(posOrg.x, posOrg.y, -57);
		transform.localPosition = posPop;
	}
	
	public void UnPopIcon() {
		if(IconPop == null) {
			return;
		}
		IconPop.gameObject.SetActive(false);
		transform.localPosition = posOrg;
		IconPop = null;
		for(int i = 0; i < IconGroups.Count; i++) {
			// A zero timer makes every group show its next icon on the next Update. VisibleIndex
			// continues from where it stopped.
			IconGroups[i].IconRotateTimer = 0;
		}
	}
	
	#endregion
	
	public static string GetAttributeIcon(int attribute)
	{
		// Attribute numbers 1 to 6 map to icon names; any other value gives string.Empty.
		switch(attribute) {
			case 2:
				return "AttributeAqua";
			case 5:
				return "AttributeDark";
			case 1:
				return "AttributeFlare";
			case 4:
				return "AttributeLight";
			case 3:
				return "AttributeTree";
			case 6:
				return "AttributeClear";
			default:
				return string.Empty;
		}	
	}
	
	public void HideAllAttributeIcon()
	{
		SetVisible(GetAttributeIcon(2), false);
		SetVisible(GetAttributeIcon(5), false);
		SetVisible(GetAttributeIcon(1), false);
		SetVisible(GetAttributeIcon(4), false);
		SetVisible(GetAttributeIcon(3), false);
		SetVisible(GetAttributeIcon(6), false);
	}
	
	public void SyncIconExtendObject(SimSprite icon)
	{
		if(PowerUpOnDamaged == icon) {
			// emit is only changed when it differs from the icon's active state, so the anger
			// effect moves to the panel center only when that state changes.
			if(PowerUpOnDamaged.gameObject.activeSelf != EffectAnger.particleEmitter.emit) {
				if(ParentPanel != null) {
					EffectAnger.transform.position = ParentPanel.GetCenterPosition();
				}
				EffectAnger.particleEmitter.emit = PowerUpOnDamaged.gameObject.activeSelf;
			}
		}
		if(Shield == icon && EffectShield != null) {
			if(Shield.gameObject.activeSelf) {
				// The shield effect is started only from its Ready state, so repeated syncs while
				// the icon stays visible do not restart it.
				if(EffectShield.state == ParticleParentManual.State.Ready) {
					if(ParentPanel != null) {
						EffectShield.transform.position = ParentPanel.GetCenterPosition();
					}
					EffectShield.StartEffect();
				}
			} else {
				EffectShield.StopEffect();
			}
		}
		// Each timer or status label is shown exactly while its icon is active.
		if(GoldThief == icon && GoldThiefText != null && GoldThief.gameObject.activeSelf != GoldThiefText.gameObject.activeSelf) {
			GoldThiefText.gameObject.SetActive(GoldThief.gameObject.activeSelf);
		}
		if(TimerBomb == icon && TimerBombText != null && TimerBomb.gameObject.activeSelf != TimerBombText.gameObject.activeSelf) {
			TimerBombText.gameObject.SetActive(TimerBomb.gameObject.activeSelf);
		}
		if(TimerHeal == icon && TimerHealText != null && TimerHeal.gameObject.activeSelf != TimerHealText.gameObject.activeSelf) {
			TimerHealText.gameObject.SetActive(TimerHeal.gameObject.activeSelf);
		}
		if(Sleep == icon && SleepText != null && Sleep.gameObject.activeSelf != SleepText.gameObject.activeSelf) {
			SleepText.gameObject.SetActive(Sleep.gameObject.activeSelf);
		}
	}
	
	public void UpdateIconOnActive(SimSprite icon)
	{
		if(Chameleon == icon) {
			// The angle turns at 180 degrees per second, counting down and wrapping from below 0
			// back to 360; e.g. at 60 frames per second each frame removes 3 degrees.
			ChameleonR -= Time.deltaTime * 180.0f;
			if(ChameleonR < 0.0f) {
				ChameleonR = 360.0f;
			}
			Chameleon.transform.localRotation = Quaternion.Euler(0,0,ChameleonR);
		}
	}
}

/// <summary>
/// Rotation state for one array of icons: Icons is the fixed set, and VisibleIcons holds the marked
/// subset in the order it was marked.
/// </summary>
public class IconGroup {
	
	public const float RotateTime = 2.0f;
	
	public SkillIcons	Parent;
	
	public List<SimSprite>	Icons 			= new List<SimSprite>();
	public List<SimSprite>	VisibleIcons 	= new List<SimSprite>();
	
	public float IconRotateTimer;
	private int	VisibleIndex;
	
	private SimSprite CurrentIcon;
	
	public IconGroup(SkillIcons Parent, SimSprite[] org) {
		this.Parent = Parent;
		for(int i = 0; i < org.Length; i++) {
			Icons.Add(org[i]);
		}
	}
	
	public void RotateOnUpdate()
	{
		// When the timer drops below zero it is reset to 2.0 and the next visible icon is shown;
		// with A, B and C visible, each stays for two seconds in the order A, B, C, A.
		IconRotateTimer -= Time.deltaTime;
		if(IconRotateTimer < 0.0f) {
			lock(VisibleIcons) {
				IconRotateTimer = RotateTime;
				if(VisibleIcons.Count == 0) {
					return;
				}
				HideAll();
				// The index wraps before use, so after the last visible icon the cycle returns to
				// the first.
				if(VisibleIndex >= VisibleIcons.Count) {
					VisibleIndex = 0;
				}
				CurrentIcon = VisibleIcons[VisibleIndex];
				SetIconActive(CurrentIcon, true);
				VisibleIndex++;
			}
		}
		// This runs every frame, not only on a switch, so the current icon can keep animating, as
		// the Chameleon spin does.
		if(CurrentIcon != null) {
			Parent.UpdateIconOnActive(CurrentIcon);
		}
	}
	
	public void HideAll() {
		for(int i = 0; i < Icons.Count; i++) {
			SetIconActive(Icons[i], false);
		}
		CurrentIcon = null;
	}
	
	public void SetVisible(string name, bool visible) {
		lock(VisibleIcons) {
			SimSprite icon = GetIcon(name);
			if(icon != null) {
				if(visible) {
					if(!VisibleIcons.Contains(icon)) {
						VisibleIcons.Add(icon);
					}
				} else {
					if(VisibleIcons.Contains(icon)) {
						VisibleIcons.Remove(icon);
					}
				}
			}
			// Every call hides this group and resets its timer and index, even if the name belongs
			// to another group, so the first visible icon appears on the next Update.
			HideAll();
			IconRotateTimer = 0.0f;
			VisibleIndex	= 0;
		}
	}
	
	public SimSprite GetIcon(string name) {
		for(int i = 0; i < Icons.Count; i++) {
			// This is an exact, case-sensitive match on the GameObject name, and the first match
			// wins.
			if(Icons[i].name.Equals(name)) {
				return Icons[i];
			}
		}
		return null;
	}
	
	private void SetIconActive(SimSprite icon, bool visible) {
		icon.gameObject.SetActive(visible);
		// Every activation change runs the owner's sync, so attached effects and labels follow the
		// icon.
		Parent.SyncIconExtendObject(icon);
	}
}
