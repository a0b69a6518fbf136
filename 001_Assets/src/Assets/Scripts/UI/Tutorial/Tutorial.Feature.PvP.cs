using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This script controls the linear tutorial that takes you through the Pvp tutorial.
/// </summary>
public class TutorialPvp : TutorialMenuBase
{
    /// <summary>
    /// Assigned by StartSeq right after AddComponent. Start waits at least one frame before reading
    /// it, so the value is in place by then.
    /// </summary>
    public System.Type SequenceType = null;
    
    /// <summary>
    /// The same key locks input in StartSeq and unlocks it in Start, so the two must match. It is
    /// also the name of the host GameObject.
    /// </summary>
    private const string INPUTBLOCKER_KEY = "TutorialPvp";
    
    /// <summary>
    /// Local positions of the pointing arrow for each control the player is asked to tap. They must
    /// follow the layout of those screens.
    /// </summary>
    private static Vector3 CLOSE_BUTTON_ARROW_POS = new Vector3(0.0f, -331.0f, -7.0f);
    private static Vector3 CLOSE_RESULTS_BUTTON_ARROW_POS = new Vector3(0.0f, -295.0f, -7.0f);
    private static Vector3 MISSION_BUTTON_ARROW_POS = new Vector3(-145.0f, -335.0f, -7.0f);
    private static Vector3 ENEMY_SKILL_BUTTON_ARROW_POS = new Vector3(0.0f, -119.0f, -7.0f);
    
    private static Vector3 PVP_BUTTON_ARROW_POS = new Vector3(153.0f, 113.0f, -6.0f);
    private static Vector3 PVP_MISSION_ARROW_POS = new Vector3(211.0f, 223.0f, -6.0f);
    private static Vector3 COST_ARROW_POS = new Vector3(27.0f, 386.0f, -7.0f);
    private static Vector3 ROUND_ARROW_POS = new Vector3(120.0f, 198.0f, -7.0f);
    private static Vector3 TEST_TEAM_BUTTON_ARROW_POS = new Vector3(-224.0f, 282.0f, -7.0f);
    
    private static Quaternion NO_ROTATION = Quaternion.Euler(0.0f, 0.0f, 0.0f);
    private static Quaternion ROTATED_180 = Quaternion.Euler(0.0f, 0.0f, 180.0f);
    private static Quaternion ROTATED_45 = Quaternion.Euler(0.0f, 0.0f, 45.0f);

    /// <summary>
    /// Seconds to wait after a screen opens before the tutorial acts on it.
    /// </summary>
    private static float NEW_SCREEN_DELAY = 0.75f;

    public static TutorialPvp Instance { get; private set; }
    
    /// <summary>
    /// True only at the first PvP step and only while PvP is enabled for the player.
    /// </summary>
    public static bool ShouldSeeTutorial
    {
        get
        {
            return (CurrentState == State.Intro) && PlayerDataUtility.PlayerParameter.IsPvpEnable;
        }
    }
    
    /// <summary>
    /// Uses &gt;= so that any later step also counts as complete.
    /// </summary>
    public static bool IsComplete
    {
        get
        {
            return CurrentState >= State.Complete;
        }
    }
    
    /// <summary>
    /// True only for steps 13 to 18, strictly between Intro and Complete.
    /// </summary>
    public static bool IsInProgress
    {
        get
        {
            return (CurrentState > State.Intro) && (CurrentState < State.Complete);
        }
    }

    /// <summary>
    /// Values of Observer.TutorialStatus.Step. The range checks in this class assume these values
    /// stay ascending and consecutive.
    /// </summary>
    private class State
    {
        public const int Intro = 12;
        public const int MonsterPvpMenu = 13;
        public const int EnemySkills = 14;
        public const int TeamTest = 15;
        public const int Experiment1 = 16;
        public const int Experiment2 = 17;
        public const int Missions = 18;
        public const int Complete = 19;
    }
    
    private static int CurrentState
    {
        get { return Observer.TutorialStatus.Step; }
    }
    
    public TutorialSeqBase Sequence { get; private set; }
    
    /// <summary>
    /// The do-while yields at least one frame, so StartSeq has set SequenceType before it is read.
    /// It then waits for any fade to finish.
    /// </summary>
    private System.Collections.IEnumerator Start()
    {
        Instance = this;
     
        do
        {
            yield return null;
        }
        while (FadeManager.Instance.IsTransitioning);
        
        // Takes back-button handling while the sequence runs. OnBackButton is empty, so back
        // presses do nothing. Cleanup pops the handler.
        ResidentModule.Instance.PushHandler(this);
        
        // The Tutorial scene is loaded additively only when absent. CreateSeq must wait until that
        // scene is ready.
        if (Tutorial.Instance == null)
        {
            // Load Tutorial
            SceneLoader.Instance.LoadLevelAdditiveAsync("Tutorial");
            yield return StartCoroutine(SceneLoader.Instance.WaitForReady());
        }

        Sequence = Tutorial.Instance.CreateSeq(SequenceType);

        // The lock taken in StartSeq is held through the fade wait and the scene load, and
        // released only once the sequence exists.
        InputBlocker.Instance.ColliderUnlock(INPUTBLOCKER_KEY);
        
        // When the sequence closes, this host object unregisters and destroys itself.
        Sequence.OnClose += () => 
        {
            Sequence = null;
            Cleanup();
        };
    }
    
    public void Cleanup()
    {
        ResidentModule.Instance.PopHandler(this);
        
        SequenceType = null;
        Instance = null;
        Destroy(gameObject);
    }
    
    /// <summary>
    /// Instance may already be null, so Cleanup is skipped in that case. With opponents the player
    /// stays where they are; without them they are sent Home.
    /// </summary>
    private static void EndTutorial(bool hasOpponents)
    {
        if (Instance != null)
        {
            Instance.Cleanup();
        }

        Tutorial.Instance.HideAll();
        Tutorial.Instance.DisableButton();
        
        Destroy(Tutorial.Instance.gameObject);
        
        if (!hasOpponents)
        {
            HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Home);
        }
    }

    public override void OnBackButton()
    {
    }

    /// <summary>
    /// Does nothing unless ShouldSeeTutorial. Loads Home with the Monster menu, whose opening
    /// starts IntroSeq.
    /// </summary>
    public static void StartTeamTutorial()
    {
        if (ShouldSeeTutorial == false)
        {
            return;
        }

        SceneLoader.Instance.RequestInitialMenu = HomeMenuController.MenuType.Monster;
        SceneLoader.Instance.RequestLoadLevel("Home", true, 1);
    }

    // This section is for static class methods that are called by the
    // Menu classes to update the Tutorial events as they occur.
    #region Callbacks

    #region Event Checks

    public static bool OnMenuDismissed(MonsterPvpMenu menu)
    {
        // Returning false tells the caller to skip its own dismissal handling, because the next
        // sequence takes over.
        if (CurrentState == State.Experiment2)
        {
            StartSeq(typeof(ToMissionsMenuSeq));
            return false;  // Additional procesing is canceled since we have a new job to do.
        }
        
        return true;
    }

    public static void OnMenuOpened(MonsterMenu menu)
    {
        int state = CurrentState;
        
        if (state == State.Intro)
        {
            if (ShouldSeeTutorial)
            {
                // Show introduction sequence.
                StartSeq(typeof(IntroSeq));
            }
        }
        else if ((state > State.Intro) && (state < State.Missions))
        {
            // Shouldn't really happen but just in case, allow the user to resume
            StartSeq(typeof(ResumeSeq));
        }
    }

    /// <summary>
    /// Called by the MonsterPvpMenu when it has opened.
    /// </summary>
    /// <param name="menu">This should be the MonsterPvpMenu.Instance (available at this point)</param>
    public static void OnMenuOpened(MonsterPvpMenu menu)
    {
        // Experiment2 is handled on dismissal and Missions by the mission menu. Any other step
        // starts nothing here.
        switch (CurrentState) {
        case State.MonsterPvpMenu:
            // First time opening the menu, so add a monster if we don't have one.
            StartSeq(typeof(MonsterPvpMenuSeq));
            break;
        case State.EnemySkills:
            StartSeq(typeof(EnemySkillsSeq));
            break;
        case State.TeamTest:
            StartSeq(typeof(TeamTestSeq));
            break;
        case State.Experiment1:
            StartSeq(typeof(ExperimentSeq));
            break;
        }
    }

    /// <summary>
    /// Called by the MonsterPvpMenu when it's opening.
    /// </summary>
    /// <param name="menu">This should be the MonsterPvpMenu.Instance (available at this point)</param>
    public static void OnMenuOpening(MonsterPvpMenu menu)
    {
        // Covers both Intro and MonsterPvpMenu.
        if (CurrentState <= State.MonsterPvpMenu)
        {
            // This happens if Pvp Team is enabled but you didn't add any monsters to the team.
            // In that case, we assume the team is empty to prevent exception when processing the tutorial.
            PlayerPvpInfo.ResetTeam();
        }
    }
    
    public static void OnSceneLoaded(MissionPvpResultMenu scene)
    {
        if (CurrentState == State.TeamTest)
        {
            // Add the next step of the Tutorial to the Mission Battle Results screen.
            StartSeq(typeof(TeamTestResultsSeq));
        }
    }

    public static void OnMenuOpened(MissionMenu menu)
    {
        if (CurrentState == State.Missions)
        {
            StartSeq(typeof(MissionMenuSeq));
        }
    }
    #endregion // Event Checks

    /// <summary>
    /// Called when the user moves a monster to the Pvp Team.
    /// </summary>
    public static void OnMonsterAddedToPvpTeam()
    {
        // Resumes only while MonsterPvpMenuSeq is paused waiting for the drag. Any other add is
        // ignored.
        if (CurrentState == State.MonsterPvpMenu)
        {
            MonsterPvpMenuSeq seq = Tutorial.Sequence as MonsterPvpMenuSeq;
            if ((seq != null) && seq.WaitingForDragAndDrop)
            {
                seq.Resume();
            }
        }
    }

    #endregion // Callbacks
    
    /// <summary>
    /// Input stays locked until the new host's Start has created the sequence. That Start runs on a
    /// later frame and reads SequenceType.
    /// </summary>
    private static void StartSeq(System.Type seqType)
    {
        InputBlocker.Instance.ColliderLock(INPUTBLOCKER_KEY);
        GameObject go = new GameObject(INPUTBLOCKER_KEY);
        TutorialPvp delegator = go.AddComponent(INPUTBLOCKER_KEY) as TutorialPvp;
        delegator.SequenceType = seqType;
    }

    /// <summary>
    /// Proxy for sending an event message to a UIButton.
    /// </summary>
    private static void Tap(UIButton button)
    {
        // DontRequireReceiver keeps a button without a handler from raising an error.
        button.SendMessage("OnButtonTapped", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The main introduction and first action for the player.
    /// </summary>
    private class IntroSeq : TutorialSeqBase
    {
        private System.Collections.IEnumerator Start()
        {
            yield return StartCoroutine(WaitForTalking(Tutorial.Scene.Talk, "$_TUTORIAL_PVP_1"));
            
            yield return StartCoroutine(WaitForTap(PVP_BUTTON_ARROW_POS, NO_ROTATION));
            Tap(MonsterMenu.Instance.pvpButton);
            
            // Advances the step to MonsterPvpMenu, so opening the PvP menu starts
            // MonsterPvpMenuSeq.
            yield return StartCoroutine(IncrementAndClose());
        }
    }

    /// <summary>
    /// The step is never advanced here, so opening the PvP menu replays the sequence for the
    /// current step.
    /// </summary>
    private class ResumeSeq : TutorialSeqBase
    {
        // In the event the player quits the tutorial in the middle, allows them to 
        // resume the process from going to the PvpMenu.
        private System.Collections.IEnumerator Start()
        {
            yield return StartCoroutine(WaitForTap(PVP_BUTTON_ARROW_POS, NO_ROTATION));
            Tap(MonsterMenu.Instance.pvpButton);
            
            Tutorial.Instance.DisableButton();
            Close();
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Process the initial addition of the Monster
    /// </summary>
    private class MonsterPvpMenuSeq : TutorialSeqBase
    {
        public bool WaitingForDragAndDrop { get; private set; }

        private System.Collections.IEnumerator Start()
        {
            Tutorial tutorial = Tutorial.Instance;
            tutorial.EnableButton();
            // Keeps the menu's buttons blocked for the whole sequence. It is cleared only after
            // the step has advanced.
            MonsterPvpMenu.Instance.buttonBlocker.SetActive(true);
            yield return new WaitForSeconds(NEW_SCREEN_DELAY);
            
            // Explanation of add monster
            yield return StartCoroutine(WaitForTalking(Tutorial.Scene.Talk, new List<string>()
            { 
                "$_TUTORIAL_PVP_2", 
                "$_TUTORIAL_PVP_3",
            }));
            
            CreateArrowMoveForward(new Vector3(-196.0f, 14.0f, -5.0f), Quaternion.Euler(0.0f, 0.0f, 136.0f));
            
            // Set before pausing, because OnMonsterAddedToPvpTeam resumes only when this flag is
            // true.
            WaitingForDragAndDrop = true;
            tutorial.DisableButton();
            
            // While we wait for the player to drag a monster (handled elsewhere)
            // there's nothing additional for us to do.
            mySequentialControl.Pause();
            yield return StartCoroutine(mySequentialControl.Wait());
            
            // The player added a monster.
            WaitingForDragAndDrop = false;
            DestroyArrowAll();
            
            // Wait a second, then auto-save the Pvp team.
            tutorial.EnableButton();
            yield return new WaitForSeconds(1.0f);
            // Paused before the save call, so the callback's Resume is what ends the wait below.
            mySequentialControl.Pause();
            
            MonsterPvpMenu.Instance.DoSaveTeam(() =>
            {
                mySequentialControl.Resume();
            });
            
            // Wait for the team to be saved.
            yield return StartCoroutine(mySequentialControl.Wait());
            
            // Explanation of rounds
            CreateArrow(ROUND_ARROW_POS, ROTATED_45);
            
            yield return StartCoroutine(WaitForTalking(Tutorial.Scene.InMission, "$_TUTORIAL_PVP_4"));
            
            DestroyArrowAll();
            CreateArrow(COST_ARROW_POS, ROTATED_180);
            
            // Explanation of Monster Point required to play mission.
            yield return StartCoroutine(WaitForTalking(Tutorial.Scene.InMission, "$_TUTORIAL_PVP_4_2"));
            
            DestroyArrowAll();
            
            yield return StartCoroutine(IncrementAndClose());
            
            MonsterPvpMenu.Instance.buttonBlocker.SetActive(false);
            // Re-dispatches with the advanced step, so EnemySkillsSeq starts without reopening the
            // menu.
            TutorialPvp.OnMenuOpened(MonsterPvpMenu.Instance);
        }
    }

    /// <summary>
    /// Process of opening the Enemy Skills dialog
    /// </summary>
    private class EnemySkillsSeq : TutorialSeqBase
    {
        private System.Collections.IEnumerator Start()
        {
            yield return StartCoroutine(WaitForTalking(Tutorial.Scene.Talk, "$_TUTORIAL_PVP_5"));
            
            MonsterDetailDialog mdd = MonsterDetailDialog.Instance;
            // Kept so that only z changes when the panel is moved below.
            Vector3 origin = mdd.panel.transform.localPosition;
            MonsterInfo monsterInfo = GetMonsterWithEnemySkill();

            mdd.ShowDialog(monsterInfo);
            
            // Registered so that a back press during a tap wait resumes the sequence. It is popped
            // before the close button is tapped.
            ResidentModule.Instance.PushHandler(this);
            yield return new WaitForSeconds(NEW_SCREEN_DELAY);
            
            yield return StartCoroutine(WaitForTap(ENEMY_SKILL_BUTTON_ARROW_POS, NO_ROTATION));
            
            mdd.SelectEnemySkillTab();
            yield return new WaitForSeconds(NEW_SCREEN_DELAY);
            
            // Shift the dialog down to allow the RemarkBalloon to be fully visible.
            mdd.panel.transform.localPosition = new Vector3(origin.x, origin.y, -4.1f);

            // Showing the Enemy Skill Description
            string message = string.Format(StaticMessage.GetMessage("$_TUTORIAL_PVP_6"), StaticMessage.GetMessage(monsterInfo.EnemySkillName));
            
            yield return StartCoroutine(WaitForTalking(Tutorial.Scene.InMission, message));

            yield return StartCoroutine(WaitForTap(CLOSE_BUTTON_ARROW_POS, NO_ROTATION));

            ResidentModule.Instance.PopHandler(this);
            Tap(mdd.closeButton[1]);
            yield return new WaitForSeconds(NEW_SCREEN_DELAY);
            
            yield return StartCoroutine(IncrementAndClose());
            
            TutorialPvp.OnMenuOpened(MonsterPvpMenu.Instance);
        }
        
        /// <summary>
        /// Tries the first team member, then any owned monster. As a last resort it builds a
        /// monster from table data, so it does not return null.
        /// </summary>
        private static MonsterInfo GetMonsterWithEnemySkill()
        {
            MonsterTeamInfo team = MonsterPvpMenu.Instance.CurrentTeam;
            
            if ((team != null) && (team.Count() > 0))
            {
                MonsterInfo monster = team.GetMonster(0);

                if ((monster != null) && monster.HasEnemySkill)
                {
                    return monster;
                }
            }
            
            // If the first monster had no enemy skill (uh oh), check all the monsters.
            var monsters = PlayerDataUtility.PlayerData.PlayerMyMonster.AllMember;
            foreach (MonsterInfo monster in monsters)
            {
                if (monster.HasEnemySkill)
                {
                    return monster;
                }
            }

            // Note: Probably we shouldn't be able to get here. But it's possible the player might
            //       not have a PvP team at the start, and they don't have any monsters with enemy skills.
            //       So we'll just make one.
            DataMonsterRow mdRow = DataTableUtility.GetMonsterData(5014);
            
            Dorbetor.PELRILIO.DragonFever.Protocol.MessageMonsterInfo wrapper = new Dorbetor.PELRILIO.DragonFever.Protocol.MessageMonsterInfo(
                -1, 5014, 10, 470, 1, 0, mdRow.leader_skill_id, 0, 0);
            
            return new MonsterInfo(wrapper);
        }
        
        public override void OnBackButton()
        {
            if (mySequentialControl.IsWaiting)
            {
                mySequentialControl.Resume();
            }
        }
    }

    /// <summary>
    /// The step is not advanced here. It stays TeamTest, so loading the results screen starts
    /// TeamTestResultsSeq.
    /// </summary>
    private class TeamTestSeq : TutorialSeqBase
    {
        private System.Collections.IEnumerator Start()
        {
            yield return StartCoroutine(WaitForTalking(Tutorial.Scene.Talk, "$_TUTORIAL_PVP_7"));
            
            yield return StartCoroutine(WaitForTap(TEST_TEAM_BUTTON_ARROW_POS, ROTATED_180));
            Tap(MonsterPvpMenu.Instance.testButton);
        }
    }

    private class TeamTestResultsSeq : TutorialSeqBase
    {
        private System.Collections.IEnumerator Start()
        {
            Tutorial.Instance.EnableButton();
            yield return new WaitForSeconds(NEW_SCREEN_DELAY);  // Let the screen finish loading.

            yield return StartCoroutine(WaitForTalking(Tutorial.Scene.Talk, new List<string>()
            { 
                "$_TUTORIAL_PVP_8", 
                "$_TUTORIAL_PVP_9",
            }));

            yield return StartCoroutine(WaitForTap(CLOSE_RESULTS_BUTTON_ARROW_POS, NO_ROTATION));

            MissionPvpResultMenu menu = FindObjectOfType(typeof(MissionPvpResultMenu)) as MissionPvpResultMenu;
            // Taps the first UIButton on TeamButton.
            UIButton button = menu.TeamButton.GetComponents<UIButton>()[0];

            // Opens the representative party dialog.
            Tap(button);
            
            yield return StartCoroutine(IncrementAndClose());
        }
    }
    
    /// <summary>
    /// Advances the step to Experiment2, so dismissing the PvP menu then starts ToMissionsMenuSeq.
    /// </summary>
    private class ExperimentSeq : TutorialSeqBase
    {
        private System.Collections.IEnumerator Start()
        {
            Tutorial.Instance.EnableButton();
            
            yield return new WaitForSeconds(NEW_SCREEN_DELAY);  // Let the screen finish loading.
            yield return StartCoroutine(WaitForTalking(Tutorial.Scene.Talk, "$_TUTORIAL_PVP_10"));
            
            // Return to the team screen.
            Tutorial.Instance.DisableButton();
            yield return StartCoroutine(IncrementAndClose());
        }
    }
    
    private class ToMissionsMenuSeq : TutorialSeqBase
    {
        private System.Collections.IEnumerator Start()
        {
            yield return StartCoroutine(WaitForTalking(Tutorial.Scene.Talk, new List<string>()
            { 
                "$_TUTORIAL_PVP_11",
                "$_TUTORIAL_PVP_12",
            }));

            yield return StartCoroutine(WaitForTap(MISSION_BUTTON_ARROW_POS, NO_ROTATION));
            
            ParamBank.Put(ParamBank.Key.SelectPvpMission, null);
            // The step must already be Missions when the mission menu opens, so that OnMenuOpened
            // starts MissionMenuSeq. Close is called by hand afterwards.
            yield return StartCoroutine(IncrementTutorialProgress());
            SeHandler.Instance.Play(14);
            HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Mission);

            Tutorial.Instance.DisableButton();
            Close();
            Destroy(gameObject);
        }
    }

    private class MissionMenuSeq : TutorialSeqBase
    {
        private System.Collections.IEnumerator Start()
        {
            yield return StartCoroutine(WaitForTap(PVP_MISSION_ARROW_POS, ROTATED_180));
            
            MissionMenu menu = FindObjectOfType(typeof(MissionMenu)) as MissionMenu;
            menu.OnPvpButton();
            
            yield return new WaitForSeconds(NEW_SCREEN_DELAY);

            bool hasOpponents = false;
            
            // Missions are requested only once PlayerPvpInfo is no longer busy.
            while (PlayerPvpInfo.IsBusy)
            {
                yield return null;
            }
            
            PlayerPvpInfo.WithPvpMissions((List<Dorbetor.PELRILIO.DragonFever.Protocol.MessagePvpMissionInfo> missions) =>
            {
                // The message shown depends on whether any opponent missions were returned. The
                // flag is also passed to EndTutorial.
                hasOpponents = missions.Count > 0;
                TutorialSceneBase scene = Tutorial.Instance.WakeUp(Tutorial.Scene.InMission);
                scene.SetMessage(new List<string>()
                { 
                    hasOpponents ? "$_TUTORIAL_PVP_13" : "$_TUTORIAL_PVP_14",
                    "$_TUTORIAL_PVP_15",
                });
                scene.OnClose = mySequentialControl.Resume;
            });

            // Waiting for player's response.
            mySequentialControl.Pause();
            yield return StartCoroutine(mySequentialControl.Wait());

            yield return StartCoroutine(IncrementAndClose());
            
            // Runs after the step reaches Complete and tears down the tutorial scene.
            TutorialPvp.EndTutorial(hasOpponents);
        }
    }
}
