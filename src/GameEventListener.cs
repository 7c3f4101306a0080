/*
 * Subscribes to a GameEvent asset and, when it is raised, invokes a UnityEvent response, either at
 * once or after m_delay seconds. With m_autoRegister set, it registers in OnEnable and Start. It
 * deregisters on disable unless m_remainSubscribedOnDisabled is set, and on destroy.
 * m_isRegistered keeps the listener from being added or removed twice.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameEventListener : MonoBehaviour
{
    [TextArea]
    public string description;
    [SerializeField] private bool m_autoRegister = true;
    [SerializeField] private GameEvent m_gameEvent;
    [SerializeField] private bool m_remainSubscribedOnDisabled;
    [SerializeField] private UnityEvent m_response;
    [SerializeField] private float m_delay;

    private bool m_isRegistered;

    private void Start()
    {
        if (m_autoRegister && !m_isRegistered)
        {
            RegisterListener();
        }
    }

    private void OnDestroy()
    {
        if (m_isRegistered)
        {
            DeregisterListener();
        }
    }

    private void OnEnable()
    {
        if (m_autoRegister && !m_isRegistered)
        {
            RegisterListener();
        }
    }

    private void OnDisable()
    {
        if (!m_remainSubscribedOnDisabled && m_isRegistered)
        {
            DeregisterListener();
        }
    }

    public void RegisterListener()
    {
        if (m_isRegistered) return;

        m_gameEvent.AddListener(OnEventRaised);
        m_isRegistered = true;
    }

    public void DeregisterListener()
    {
        if (!m_isRegistered) return;

        m_gameEvent.RemoveListener(OnEventRaised);
        m_isRegistered = false;
    }

    private void OnEventRaised()
    {
        // Delays up to 0.03 s run the response immediately, and longer ones are scheduled with
        // Invoke. For example, 0.5 fires half a second after the raise.
        if (m_delay <= 0.03f)
        {
            ActivateResponse();
        }
        else Invoke(nameof(ActivateResponse), m_delay);
    }

    private void ActivateResponse()
    {
        m_response?.Invoke();
    }
}
