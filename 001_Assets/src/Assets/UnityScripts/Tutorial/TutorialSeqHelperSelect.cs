using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Waits until level loading ends, holds until the notifier responds, then closes and destroys
/// itself.
/// </summary>
public class TutorialSeqHelperSelect : TutorialSeqBase
{
    public TutorialSeqHelperSelect()
    {
    }

    private void Start()
    {
        StartCoroutine(Setup());
    }
	
	private void Update()
    {
    }

    // 処理を家庭ごとに実行する
    private IEnumerator Setup()
    {
        // シーンの読み込みが終わるまで待機
        do { yield return null; } while(Application.isLoadingLevel);
        mySequentialControl.Pause();

        // Any response, with either bool value, lets the sequence finish.
        var notifier = CreateNotifier();
        notifier.OnReceiveResponse += delegate(bool obj)
        {
            mySequentialControl.Resume();
        };
        yield return StartCoroutine(mySequentialControl.Wait());

        Close();
        Destroy(this.gameObject);
    }
}
