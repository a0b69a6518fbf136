/*
 * Additively loads the "Tutorial" scene, then runs the attribute-explanation sequence. Each of its
 * pauses opens the attribute help page, which resumes the sequence when closed. When the sequence
 * closes, a marker is stored in ParamBank and the Home scene is requested with the monster-team
 * menu open first.
 */
using UnityEngine;
using System.Collections;

public class TutorialAttribute : TutorialMenuBase
{
    // Use this for initialization
    private IEnumerator Start()
    {
        SceneLoader.Instance.LoadLevelAdditiveAsync("Tutorial");
        do
        {
            // Polls once per frame until Unity reports that no level is loading.
            yield return null;
        }
        while (Application.isLoadingLevel);
        SceneLoader.Instance.RequestActiveLevel();

        // 属性相性説明のシーケンス開始
        yield return StartCoroutine(SeqDescribeAttribute());
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private IEnumerator SeqDescribeAttribute()
    {
        bool isBusy = true;
        // The flag is captured by the OnClose lambda and cleared when the sequence closes.
        TutorialSeqBase seq = Tutorial.Instance.CreateSeq(typeof(TutorialSeqDescribeAttribute));
        seq.OnClose += () => isBusy = false;
        seq.OnPause += OnPause;
        do
        {
            yield return null;
        }
        while (isBusy);

        // Only the presence of this key matters; the stored value is an empty object.
        ParamBank.Put(ParamBank.Key.DescribeAttributeInMenu, new object());
        SceneLoader.Instance.RequestInitialMenu = HomeMenuController.MenuType.MonsterTeam;
        SceneLoader.Instance.RequestLoadLevel("Home", true, 2);
    }

    private void OnPause(int cut)
    {
        // Looks up the live sequence again when the help page closes and resumes it.
        AttributeHelpPage.Open(() => Tutorial.Sequence.Resume());
    }
}
