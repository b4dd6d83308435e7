/*
 * Owns the banks of one level: AddBank loads a bank at once, and each Update unloads and drops the
 * banks that ask to be unloaded.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PlatformBase
{
    public class LevelBankManager
    {
        public DynamicLevel CurrentLevel;

        protected List<LevelBank> m_banks = new List<LevelBank>();

        public LevelBankManager(DynamicLevel a_level)
        {
            CurrentLevel = a_level;
        }

        public virtual void Update(GameTime a_gameTime)
        {
            // Walks backward, so RemoveAt does not shift banks that are not yet checked.
            for (int i = m_banks.Count - 1; i >= 0; i--)
            {
                if (m_banks[i].IsBankToUnload())
                {
                    LevelBank bank = m_banks[i];
                    m_banks.RemoveAt(i);
                    bank.Unload();
                }
            }
        }

        public void AddBank(LevelBank a_bank)
        {
            m_banks.Add(a_bank);
            a_bank.Load();
        }
    }
}
