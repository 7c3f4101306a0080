/*
 * Invokes a UnityEvent once when the component starts. It fires at once when m_delay is zero or
 * less, otherwise after m_delay seconds via Invoke.
 */
using UnityEngine;
using UnityEngine.Events;

namespace TorsaVex.Events
{
    public class EventOnStart : MonoBehaviour
    {
        [SerializeField] private UnityEvent m_response;
        [SerializeField] private float m_delay;

        private void Start()
        {
            if (m_delay <= 0) Activate();
            else Invoke(nameof(Activate), m_delay);
        }

        public void Activate()
        {
            m_response?.Invoke();
        }
    }
}
