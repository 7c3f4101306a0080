/*
 * A ScriptableObject event asset that components share. Listeners subscribe a parameterless
 * Action, and Raise calls them in subscription order. When printDebug is on, it logs the sender's
 * name first.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "GameEvent_", menuName = "LorroZo Utilities/Events/Game Event")]
public class GameEvent : ScriptableObject
{
    public bool printDebug;

    private Action m_listeners;

    public void Raise(UnityEngine.Object sender)
    {
        if(printDebug) Debug.Log(string.Format("Event '{0}' raised by {1}", name, sender.name), sender);
        // The delegate is null when there are no subscribers, including after the last one is
        // removed.
        m_listeners?.Invoke();
    }

    public void AddListener(Action listener)
    {
        m_listeners += listener;
    }

    public void RemoveListener(Action listener)
    {
        m_listeners -= listener;
    }
}
