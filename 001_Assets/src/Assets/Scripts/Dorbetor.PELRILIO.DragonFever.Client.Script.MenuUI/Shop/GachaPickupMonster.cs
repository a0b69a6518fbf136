/*
 * Cycles a list of pickup monsters through a small state machine that alternates a display pause
 * with slide-in, zoom or instant changes of one sprite, and updates name and stat texts for each
 * entry. Setup starts a coroutine that shows a loading image and releases textures of monsters no
 * longer listed. It then waits for an AssetCacheUtility to load the new textures and builds two
 * PickupInfo entries for each monster found in the data table. StepPickupInfo shows the entry at
 * currentIndex and then advances it, so the Idle state reads the next state from the entry that is
 * about to be shown. The isBusy flag makes overlapping Setup calls run one after another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GachaPickupMonster : MonoBehaviour {
  /// <summary>
  /// These numbers match the keys passed to fsm.Add in Start and the values stored in
  /// PickupInfo.next.
  /// </summary>
  public class State {
    public const int Idle = 0;

    public const int Cutin = 1;

    public const int ZoomIn = 2;

    public const int ZoomOut = 3;

    public const int Nowloading = 4;

    public const int NoAnim = 5;
  }

  /// <summary>
  /// One displayed step: a texture (null shows the loading image), the row used for the texts, and
  /// the state to enter when this entry is the next one to be shown; is_leaderskill_visible chooses
  /// leader-skill text over skill text.
  /// </summary>
  private class PickupInfo {
    public Texture2D tex2d;

    public DataMonsterRow row;

    public int next;

    public bool is_base_monster;

    public bool is_leaderskill_visible;

    public PickupInfo(Texture2D texture2d, DataMonsterRow row, int next, bool base_monster, bool leaderskill_visible) {
      this.tex2d = texture2d;
      this.row = row;
      this.next = next;
      this.is_base_monster = base_monster;
      this.is_leaderskill_visible = leaderskill_visible;
    }
  }

  private class Idle : TinyFsmState {
    public override void Enter() {
    }

    public override void Update(float deltaTime) {
      // After a two-second pause, StepPickupInfo has already advanced currentIndex, so
      // GetNextState returns the transition stored in the entry the next state will show.
      if (ElapsedSeconds > 2f) {
        GachaPickupMonster gachaPickupMonster = Context as GachaPickupMonster;
        SetActivity(gachaPickupMonster.GetNextState());
      }
    }

    public override void Leave() {
    }
  }

  private class Cutin : TinyFsmState {
    private const float speed = 24f;

    private float local_x;

    public override void Enter() {
      GachaPickupMonster gachaPickupMonster = Context as GachaPickupMonster;
      // The image starts 800 units to the right, and the next entry is stepped at once, so the new
      // monster slides in from there.
      local_x = 800f;
      gachaPickupMonster.SetImagePos(local_x, 0f);
      gachaPickupMonster.SetImageScale(1f);
      gachaPickupMonster.StepPickupInfo();
    }

    public override void Update(float deltaTime) {
      // Frame-rate independent easing: after t seconds the offset is 800*exp(-24t), and at 60 fps
      // each frame removes about a third of it, for example 800 to about 536.
      local_x += -local_x * (1f - Mathf.Exp(-24f * deltaTime));
      // The exponential never reaches zero, so this snap is what lets the check below end the
      // slide, after roughly half a second.
      if (Mathf.Abs(local_x) < 0.01f) {
        local_x = 0f;
      }
      GachaPickupMonster gachaPickupMonster = Context as GachaPickupMonster;
      gachaPickupMonster.SetImagePos(local_x, 0f);
      if (local_x <= 0f) {
        SetActivity(0);
      }
    }

    public override void Leave() {
    }
  }

  private class ZoomIn : TinyFsmState {
    private const float target = 1f;

    private const float speed = 24f;

    private float scale;

    public override void Enter() {
      GachaPickupMonster gachaPickupMonster = Context as GachaPickupMonster;
      // The image grows from nothing after the next entry is stepped, using the same easing toward
      // 1.
      scale = 0f;
      gachaPickupMonster.SetImagePos(0f, 0f);
      gachaPickupMonster.SetImageScale(scale);
      gachaPickupMonster.StepPickupInfo();
    }

    public override void Update(float deltaTime) {
      scale += (1f - scale) * (1f - Mathf.Exp(-24f * deltaTime));
      // The snap is needed because the easing never reaches 1 exactly.
      if (Mathf.Abs(1f - scale) < 0.01f) {
        scale = 1f;
      }
      GachaPickupMonster gachaPickupMonster = Context as GachaPickupMonster;
      gachaPickupMonster.SetImageScale(scale);
      if (scale >= 1f) {
        SetActivity(0);
      }
    }

    public override void Leave() {
    }
  }

  private class ZoomOut : TinyFsmState {
    private const float target = 0f;

    private const float speed = 24f;

    private float scale = 1f;

    public override void Enter() {
      GachaPickupMonster gachaPickupMonster = Context as GachaPickupMonster;
      scale = 1f;
      gachaPickupMonster.SetImagePos(0f, 0f);
      gachaPickupMonster.SetImageScale(scale);
    }

    public override void Update(float deltaTime) {
      scale += (0f - scale) * (1f - Mathf.Exp(-24f * deltaTime));
      if (Mathf.Abs(0f - scale) < 0.01f) {
        scale = 0f;
      }
      GachaPickupMonster gachaPickupMonster = Context as GachaPickupMonster;
      gachaPickupMonster.SetImageScale(scale);
      if (scale <= 0f) {
        // Shrinking out is always followed by ZoomIn, which steps to the next entry, so this pair
        // forms one zoom transition.
        SetActivity(2);
      }
    }

    public override void Leave() {
    }
  }

  private class NowLoading : TinyFsmState {
    public override void Enter() {
      GachaPickupMonster gachaPickupMonster = Context as GachaPickupMonster;
      // The loading image sits 170 units higher, and SetNowloading reuses the localPos set here.
      gachaPickupMonster.SetImagePos(0f, 170f);
      gachaPickupMonster.SetImageScale(1f);
      gachaPickupMonster.SetNowloading();
    }

    public override void Update(float deltaTime) {
    }

    public override void Leave() {
    }
  }

  private class NoAnim : TinyFsmState {
    public override void Enter() {
      GachaPickupMonster gachaPickupMonster = Context as GachaPickupMonster;
      gachaPickupMonster.SetImagePos(0f, 0f);
      gachaPickupMonster.SetImageScale(1f);
      gachaPickupMonster.StepPickupInfo();
    }

    public override void Update(float deltaTime) {
      // The next entry was shown instantly in Enter and is held for 1.5 seconds before the usual
      // Idle pause.
      if (ElapsedSeconds > 1.5f) {
        SetActivity(0);
      }
    }

    public override void Leave() {
    }
  }

  public SimpleSprite image;

  public Material materialNowloading;

  private List<int> monsterIds;

  private SpriteText monsterNameText;

  private SpriteText monsterParameterText;

  private TinyFsmController fsm;

  private Vector3 localPos = new Vector3(0f, 0f, -0.2f);

  private Vector3 localScl = Vector3.one;

  private List<PickupInfo> pickupInfos = new List<PickupInfo>();

  private bool isBusy;

  private int currentIndex;

  private Material materialImage;

  private void Start() {
    image.Hide(true);
    // Each instance gets its own material because StepPickupInfo swaps its mainTexture.
    Shader shader = Shader.Find("Sprite/Vertex Colored, Fast");
    materialImage = new Material(shader);
    fsm = new TinyFsmController(this);
    fsm.Add(0, () => {
      return new Idle();
    });
    fsm.Add(1, () => {
      return new Cutin();
    });
    fsm.Add(2, () => {
      return new ZoomIn();
    });
    fsm.Add(3, () => {
      return new ZoomOut();
    });
    fsm.Add(4, () => {
      return new NowLoading();
    });
    fsm.Add(5, () => {
      return new NoAnim();
    });
    // The loading image stays visible until a Setup completes.
    fsm.SetActivity(4);
  }

  private void Update() {
    if (fsm != null) {
      fsm.Update();
    }
  }

  public void Setup(List<int> ids, SpriteText name, SpriteText param) {
    // A null or empty list leaves the current display untouched.
    if (ids == null || ids.Count <= 0) {
      return;
    }
    StartCoroutine(SetupInternal(ids, name, param));
  }

  private IEnumerator SetupInternal(List<int> ids, SpriteText name, SpriteText param) {
    // A later call waits here for a running setup to finish, so pickupInfos and currentIndex are
    // not rebuilt while one is in progress.
    while (isBusy) {
      yield return null;
    }
    isBusy = true;
    fsm.SetActivity(4);
    materialImage.mainTexture = null;
    currentIndex = 0;
    pickupInfos.Clear();
    // Old textures are released before the new load starts, and only for ids absent from the new
    // complete list, so monsters that stay on display stay cached.
    if (monsterIds != null) {
      List<int> old_list = GetCompleteMonsterIdList(monsterIds);
      List<int> new_list = GetCompleteMonsterIdList(ids);
      RemoveTexture(old_list, new_list);
    }
    monsterIds = ids;
    monsterNameText = name;
    monsterParameterText = param;
    bool isNowloading = true;
    AssetCacheUtility asset_util = GameObjectUtility.CreateWithComponent<AssetCacheUtility>(base.gameObject);
    asset_util.Ids = GetCompleteMonsterIdList(monsterIds);
    // The callback clears the local flag that the loop below polls once per frame.
    asset_util.Callback = delegate {
      isNowloading = false;
    };
    while (isNowloading) {
      yield return null;
    }
    // Without an AssetCacheManager the state machine stays in NowLoading and the loading image
    // remains.
    if (!SetupPickupInfo()) {
      isBusy = false;
      yield break;
    }
    // The first entry is shown directly, without animation, and then Idle takes over.
    SetImagePos(0f, 0f);
    StepPickupInfo();
    fsm.SetActivity(0);
    isBusy = false;
  }

  /// <summary>
  /// With an evolution, a monster adds its base entry (next 1, Cutin) and then its evolved form
  /// (next 3, ZoomOut). Without one, it adds the same texture twice (next 1, then 5, NoAnim), and
  /// the second copy shows leader-skill text. Because next is read when an entry is about to be
  /// shown, the evolved form arrives by zoom and the following monster by cut-in.
  /// </summary>
  private bool SetupPickupInfo() {
    AssetCacheManager asset_manager = (AssetCacheManager)UnityEngine.Object.FindObjectOfType(typeof(AssetCacheManager));
    if (asset_manager == null) {
      return false;
    }
    foreach (int monster_id in monsterIds) {
      DataMonsterRow monster_data = DataTableUtility.GetMonsterData(monster_id);
      if (monster_data == null) {
        continue;
      }
      Texture2D texture = asset_manager.Load<Texture2D>(monster_data.image);
      DataEvolutionRow evolution_data = DataTableUtility.GetEvolutionData(monster_data.id);
      if (evolution_data != null) {
        DataMonsterRow evolution_monster_data = DataTableUtility.GetMonsterData(evolution_data.evolution_monster_id);
        Texture2D evolution_texture = asset_manager.Load<Texture2D>(evolution_monster_data.image);
        pickupInfos.Add(new PickupInfo(texture, monster_data, 1, true, false));
        pickupInfos.Add(new PickupInfo(evolution_texture, evolution_monster_data, 3, false, true));
      } else {
        pickupInfos.Add(new PickupInfo(texture, monster_data, 1, false, false));
        pickupInfos.Add(new PickupInfo(texture, monster_data, 5, false, true));
      }
    }
    int info_count = pickupInfos.Count;
    // A single monster would cut in onto itself on wrap-around, so its first entry uses ZoomOut if
    // it has an evolution and NoAnim if not; for example, one monster with an evolution gets next
    // values 3 and 3.
    if (info_count <= 2) {
      for (int i = 0; i < info_count; i++) {
        if (i % 2 == 0) {
          if (pickupInfos[i].is_base_monster) {
            pickupInfos[i].next = 3;
          } else {
            pickupInfos[i].next = 5;
          }
        }
      }
    }
    return true;
  }

  private void StepPickupInfo() {
    if (pickupInfos.Count <= 0) {
      return;
    }
    Texture2D texture = pickupInfos[currentIndex].tex2d;
    if (texture != null) {
      materialImage.mainTexture = texture;
      image.Setup((float)texture.width, (float)texture.height, new Vector2(0f, (float)texture.height), new Vector2((float)texture.width, (float)texture.height), materialImage);
      image.SetOffset(new Vector3(0f, (float)texture.height * 0.5f, 0f));
    } else {
      localPos.y = 170f;
      DataTextureAtlasRow textureData = DataTextureAtlasTable.Data["loading_monster"];
      if (textureData != null) {
        image.Setup(textureData.pixel_dimensions_x, textureData.pixel_dimensions_y, new Vector2(textureData.lower_left_pixel_x, textureData.lower_left_pixel_y), new Vector2(textureData.pixel_dimensions_x, textureData.pixel_dimensions_y), materialNowloading);
        image.SetOffset(Vector3.zero);
      }
    }
    image.transform.localPosition = localPos;
    // Texts are updated only when both targets were passed to Setup.
    if (monsterNameText != null && monsterParameterText != null) {
      DataMonsterRow monster_data = pickupInfos[currentIndex].row;
      monsterNameText.Text = MonsterViewName.Name(monster_data);
      if (pickupInfos[currentIndex].is_leaderskill_visible) {
        DataLeaderSkillRow leader_skill_data = DataTableUtility.GetLeaderSkillData(monster_data.leader_skill_id);
        if (leader_skill_data != null) {
          monsterParameterText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_MONSTER_PARAMETERS_EVOLUTION"), monster_data.last_hp, monster_data.last_attack, MonsterViewName.Name(leader_skill_data));
        } else {
          monsterParameterText.Text = string.Empty;
        }
      } else {
        DataSkillRow skill_data = DataTableUtility.GetSkillData(monster_data.skill_id);
        if (skill_data != null) {
          monsterParameterText.Text = string.Format(StaticMessage.GetMessage("$_GACHA_MONSTER_PARAMETERS"), monster_data.last_hp, monster_data.last_attack, MonsterViewName.Name(skill_data));
        } else {
          monsterParameterText.Text = string.Empty;
        }
      }
    }
    // Advancing after display is what makes GetNextState look one entry ahead; with four entries
    // the index runs 0, 1, 2, 3, 0.
    currentIndex++;
    if (currentIndex > pickupInfos.Count - 1) {
      currentIndex = 0;
    }
  }

  private void SetNowloading() {
    DataTextureAtlasRow textureData = DataTextureAtlasTable.Data["loading_monster"];
    if (textureData != null) {
      image.transform.localPosition = localPos;
      image.Hide(false);
      image.Setup(textureData.pixel_dimensions_x, textureData.pixel_dimensions_y, new Vector2(textureData.lower_left_pixel_x, textureData.lower_left_pixel_y), new Vector2(textureData.pixel_dimensions_x, textureData.pixel_dimensions_y), materialNowloading);
      image.SetOffset(Vector3.zero);
    }
    if (monsterNameText != null) {
      monsterNameText.Text = string.Empty;
    }
    if (monsterParameterText != null) {
      monsterParameterText.Text = string.Empty;
    }
  }

  private int GetNextState() {
    return pickupInfos[currentIndex].next;
  }

  private void SetImagePos(float x, float y) {
    localPos.x = x;
    localPos.y = y;
    image.transform.localPosition = localPos;
  }

  private void SetImageScale(float scale) {
    // Only x and y change, so z stays at 1.
    localScl.x = localScl.y = scale;
    image.transform.localScale = localScl;
  }

  /// <summary>
  /// For each id only in the old list, the user count is decremented, and the texture is unloaded
  /// once the cache reports it neither loading nor in use.
  /// </summary>
  private void RemoveTexture(List<int> old_list, List<int> new_list) {
    List<int> remove_list = new List<int>();
    foreach (int id in old_list) {
      if (!new_list.Contains(id)) {
        remove_list.Add(id);
      }
    }
    if (remove_list.Count <= 0) {
      return;
    }
    AssetCacheManager asset_manager = (AssetCacheManager)UnityEngine.Object.FindObjectOfType(typeof(AssetCacheManager));
    if (!(asset_manager == null)) {
      AssetLoader asset_loader = AssetLoader.Create();
      foreach (int monster_id in remove_list) {
        DataMonsterRow monster_data = DataTableUtility.GetMonsterData(monster_id);
        if (monster_data != null) {
          asset_manager.SubtractUserCount(monster_data.image);
          if (!asset_manager.NowLoading.Contains(monster_data.image) && !asset_manager.TestUsedCount(monster_data.image)) {
            Texture2D ass = asset_manager.Load<Texture2D>(monster_data.image);
            if (ass != null) {
              asset_manager.Cache.Remove(monster_data.image);
              asset_loader.Unload(ass);
              ass = null;
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Each id appears once, followed by its evolution target, in first-seen order; for example, [10,
  /// 11] where 10 evolves into 20 gives [10, 20, 11].
  /// </summary>
  private List<int> GetCompleteMonsterIdList(List<int> ids) {
    List<int> complete_ids = new List<int>();
    foreach (int tid in ids) {
      if (!complete_ids.Contains(tid)) {
        complete_ids.Add(tid);
      }
      DataEvolutionRow evolution_data = DataTableUtility.GetEvolutionData(tid);
      if (evolution_data != null && !complete_ids.Contains(evolution_data.evolution_monster_id)) {
        complete_ids.Add(evolution_data.evolution_monster_id);
      }
    }
    return complete_ids;
  }
}
