/*
 * Group of drawables that enter and leave a level's LayerObjectsList together. Load copies the
 * group into the current level, Unload removes it and empties the group, and a single item added
 * while loaded appears in the level at once. CurrentLevel is read through the bank manager on each
 * access, so it follows that manager's level.
 */
using System.Collections.Generic;
using Base;
using Base.Collections;

namespace PlatformBase
{
    public class LevelBank
    {
        public LevelBankManager CurrentBankManager;

        public List<Drawable> LayerObjectsList = new List<Drawable>();

        /// <summary>
        /// Set by Load and cleared by Unload; decides whether Load(a_drawable) also adds the item
        /// to the level.
        /// </summary>
        private bool m_loaded;

        public LevelBank(LevelBankManager a_bankManager)
        {
            CurrentBankManager = a_bankManager;
        }

        public DynamicLevel CurrentLevel
        {
            get { return CurrentBankManager.CurrentLevel; }
        }

        public virtual void Load()
        {
            // Adds without checking, so calling Load twice puts every item into the level twice.
            CurrentLevel.LayerObjectsList.AddRange(LayerObjectsList);
            m_loaded = true;
        }

        public virtual void Unload()
        {
            foreach (Drawable drawable in LayerObjectsList)
            {
                CurrentLevel.LayerObjectsList.Remove(drawable);
            }
            // The group is emptied, so a later Load brings nothing back unless items are added
            // again.
            LayerObjectsList.Clear();
            m_loaded = false;
        }

        public virtual void Load(Drawable a_drawable)
        {
            LayerObjectsList.Add(a_drawable);
            if (m_loaded)
            {
                CurrentLevel.LayerObjectsList.Add(a_drawable);
            }
        }

        public virtual void Unload(Drawable a_drawable)
        {
            LayerObjectsList.Remove(a_drawable);
            CurrentLevel.LayerObjectsList.Remove(a_drawable);
        }

        /// <summary>
        /// Never unloads by default; a subclass overrides this to let LevelBankManager drop the
        /// bank.
        /// </summary>
        public virtual bool IsBankToUnload()
        {
            return false;
        }

        public void TreatValues(MultiMap<Drawable>.Trait a_trait)
        {
            foreach (Drawable drawable in LayerObjectsList)
            {
                a_trait(drawable);
            }
        }
    }
}
