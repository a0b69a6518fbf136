/*
 * Runs the title-screen login: load the saved profile, log in, then start game services, and route
 * to the NewEntry scene, home, the tutorial or ErrorCallback; the object destroys itself once this
 * finishes. Each network step pauses a SequentialControl, whose Wait returns after the component's
 * callback resumes it.
 */
using System;
using System.Collections;
using UnityEngine;

public class TitleLoginSequence : MonoBehaviour
{
  public event Action ErrorCallback;

  private SequentialControl mySequentialControl;

  IEnumerator Start()
  {
    mySequentialControl = new SequentialControl();

    yield return StartCoroutine(WaitForLogin());

    Destroy(gameObject);
  }

  private void Update()
  {
  }

  private IEnumerator WaitForLogin()
  {
    bool isReady = Observer.UserProfile.Load();

    if (!isReady)
    {
      SceneLoader.Instance.RequestLoadLevel("NewEntry", false, 2, true);
      yield break;
    }

    bool isLogin = false;

    // Paused before the component is created, so a response arriving right away still finds it
    // paused and resumes it.
    mySequentialControl.Pause();
    NetworkLogin login = GameObjectUtility.CreateWithComponent<NetworkLogin>(gameObject);
    login.OnReceiveResponse += (success) =>
    {
      isLogin = success;
      mySequentialControl.Resume();
    };

    yield return StartCoroutine(mySequentialControl.Wait());

    mySequentialControl.Pause();
    NetworkGameServices gameServices = GameObjectUtility.CreateWithComponent<NetworkGameServices>(gameObject);
    // Its success is ignored; only the login result decides the route.
    gameServices.Callback += (success) =>
    {
      mySequentialControl.Resume();
    };

    yield return StartCoroutine(mySequentialControl.Wait());

    if (isLogin)
    {
      AnalyticsManager.PlayerLogin();

      if (Observer.TutorialStatus.Step >= 12)
      {
        SceneLoader.Instance.RequestLoadLevel("Home", true, 2, true);
      }
      else
      {
        SoundUtility.StopBgm();
        TutorialLoadLevel.Continue(Observer.TutorialStatus.Step);
      }
    }
    else
    {
      NetworkManager.Instance.ServiceResponse = null;
      ErrorCallback();
    }
  }
}
