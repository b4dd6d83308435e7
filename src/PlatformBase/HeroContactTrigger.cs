/*
 * Runs an action when the given hero touches the trigger's owner, optionally only while a
 * condition holds. LevelBase calls OnContact for touched colliders that carry a trigger.
 */
using System;

namespace PlatformBase
{
    public abstract class HeroContactTrigger
    {
        private HeroBase m_hero;

        private Func<bool> m_condition;

        private Action m_action;

        protected HeroContactTrigger(HeroBase a_hero, Action a_action)
            : this(a_hero, null, a_action)
        {
        }

        protected HeroContactTrigger(HeroBase a_hero, Func<bool> a_condition, Action a_action)
        {
            m_hero = a_hero;
            m_condition = a_condition;
            m_action = a_action;
        }

        public void OnContact(Collider a_collider)
        {
            // Contacts by any other collider are ignored, and a null condition counts as true.
            if (a_collider == m_hero && (m_condition == null || m_condition()))
            {
                m_action();
            }
        }
    }
}
