using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the Talk Balloon and Monster Scene. Tap to progress to next action. Has a back Button handler.
/// </summary>
public abstract class TutorialSceneBase : MonoBehaviour, BackButtonHandler
{
    public const float MessageSpeed = 0.04f;
    public const float DefaultInputBlockTime = 0.0f;

    /// <summary>
    /// This is the Callback handler that allows the TutorialMenuBase (our wrapper) to be informed when the 
    /// sequence ends. 
    /// </summary>
    public Action OnClose { get; set; }

    public void Sleep()
    {
        gameObject.SetActive(false);
    }
    
    public virtual void SetMessage(List<string> messages)
    {
        
    }
    
    /// <summary>
    /// Receives the TAP message.
    /// </summary>
    public virtual void OnButton()
    {
    }
    
    /// <summary>
    /// Receives the back button event. Derived classes may override it.
    /// </summary>
    public virtual void OnBackButton()
    {
        
    }

    /// <summary>
    /// Utility function that can be used by derived classes to record them Analytics Event for
    /// each individual tutorial language key.
    /// </summary>
    /// <param name="messages">Array of messages we're using, should be the same as the one passed to setMessage.</param>
    /// <param name="messageId">The element number of the message. A subclass may have more than one message to show.</param>
    protected void LogEvent(List<string> messages, int messageId)
    {
        // Any failure, such as an index out of range, is logged instead of thrown, so analytics
        // cannot stop the tutorial.
        try
        {
            string message = messages[messageId];
            
            if (StaticMessage.IsMessageKey(message))
            {
                // Drops the first two characters of the key, e.g. "$_TUTORIAL_PVP_1" is logged as
                // "TUTORIAL_PVP_1".
                AnalyticsManager.TutorialMessage(Observer.TutorialStatus.Step, message.Substring(2));
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Error recording tutorial message #" + messageId + ": " + e.Message);
        }
    }

    /// <summary>
    /// Called when we should close the tutorial and return to other game functions.
    /// </summary>
    protected void Close()
    {
        // The callback is cleared before it is invoked, so it runs at most once. An OnClose set by
        // the callback itself is kept.
        if (OnClose != null)
        {
            Action callback = OnClose;
            OnClose = null;
            callback();
        }
    }
}
