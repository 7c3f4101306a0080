/*
 * Raises the assigned GameEvent with this component as sender. Nothing happens when the field is
 * null.
 */
using UnityEngine;

public class GameEventRaiser : MonoBehaviour
{
    [SerializeField] private GameEvent m_gameEvent;

    public void RaiseEvent()
    {
        m_gameEvent?.Raise(this);
    }
}
