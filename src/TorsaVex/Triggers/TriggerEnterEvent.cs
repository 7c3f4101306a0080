/*
 * Fires a UnityEvent when a collider enters this object's trigger, optionally only for colliders
 * carrying the tag in m_tag. After firing, it can deactivate its whole GameObject. When
 * m_disabledTime is positive, it schedules EnableTrigger to reactivate the object after that many
 * seconds.
 */
using UnityEngine;
using TorsaVex.Common;
using UnityEngine.Events;

namespace TorsaVex.Triggers
{
    public class TriggerEnterEvent : MonoBehaviour
    {
        [Tooltip("The time in seconds that the trigger will be disabled. After the specified time, it will be reactivated. A value of zero will turn it off forever.")]
        [SerializeField] private float m_disabledTime;
        [SerializeField] private bool m_disableOnTrigger = true;
        [SerializeField] private bool m_doesRequireTag;
        [SerializeField] private TagReference m_tag = "Player";
        [SerializeField] private UnityEvent m_response;

        private void OnTriggerEnter(Collider other)
        {
            // The tag is checked only when m_doesRequireTag is set, and m_tag converts to a string
            // implicitly.
            if (m_doesRequireTag && !other.CompareTag(m_tag)) return;
            Activate();
        }

        public void Activate()
        {
            // Activate can also be called directly. It then skips the tag check but still applies
            // the disable logic.
            m_response?.Invoke();
            CheckToDisableTrigger();
        }

        public void EnableTrigger()
        {
            gameObject.SetActive(true);
        }

        public void DisableTrigger()
        {
            gameObject.SetActive(false);
        }

        #region Helper Methods
        private void CheckToDisableTrigger()
        {
            if (m_disableOnTrigger == false) return;
            DisableTrigger();
            // A zero or negative time leaves the object inactive until EnableTrigger is called.
            if (m_disabledTime > 0) Invoke(nameof(EnableTrigger), m_disabledTime);
        }
        #endregion
    }
}
