/*
 * Queues a parameterless answer-quiz request on ServerConnection with an empty response handler;
 * AddRequest only queues it and never calls PostRequest.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class CommandAnswerQuiz : MonoBehaviour
{
    public void AddRequest()
    {
        MessageAnswerQuizRequest request = new MessageAnswerQuizRequest();

        ServerConnection.AddRequest(request, OnResponse);
    }

    public void OnResponse(BaseMessage _response)
    {
    }

    public void Start()
    {
    }

    public void Update()
    {
    }
}
