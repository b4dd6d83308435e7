using Microsoft.Xna.Framework;

namespace Base
{
    // One reward of a BaseRewardsManager: its unlock message and whether it is earned.
    public abstract class BaseRewardItem
    {
        private string m_header;
        private Color m_headerColor;
        private Point m_headerGridCellOffset;

        protected BaseRewardItem(string a_header, Color a_headerColor, Point a_gridSize, string a_gridContentID, string a_rewardId, string a_descriptionFile, Point a_headerGridCellOffset)
        {
            m_header = a_header;
            m_headerColor = a_headerColor;
            m_headerGridCellOffset = a_headerGridCellOffset;
        }

        public string Header
        {
            get { return m_header; }
        }

        public Color HeaderColor
        {
            get { return m_headerColor; }
        }

        public Point HeaderGridCellOffset
        {
            get { return m_headerGridCellOffset; }
        }

        public abstract bool IsDone();

        // The code shown to the player for an earned reward; 0 = no code.
        public virtual int GenerateCode()
        {
            return 0;
        }

        // Marks the reward earned and stores its code; false when there was nothing new to grant.
        public abstract bool Grant();
    }
}
