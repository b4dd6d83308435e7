/*
 * Completion compares a shared current score against a fixed requirement. Grant stores a generated
 * code in the caller's IntClass.
 */
using BaseDataTypes;
using Microsoft.Xna.Framework;

namespace Base
{
    // A reward earned when a_currentScore reaches a_requiredScore; a_code receives its code when it is granted.
    public class RewardItemIntCode : BaseRewardItem
    {
        private IntClass m_currentScore;
        private int m_requiredScore;
        private IntClass m_code;

        public RewardItemIntCode(string a_header, Color a_headerColor, Point a_gridSize, string a_gridContentID, string a_rewardId, string a_descriptionFile, Point a_headerGridCellOffset, IntClass a_currentScore, int a_requiredScore, IntClass a_code)
            : base(a_header, a_headerColor, a_gridSize, a_gridContentID, a_rewardId, a_descriptionFile, a_headerGridCellOffset)
        {
            m_currentScore = a_currentScore;
            m_requiredScore = a_requiredScore;
            m_code = a_code;
        }

        public override bool IsDone()
        {
            return m_currentScore.MyInt >= m_requiredScore;
        }

        public override bool Grant()
        {
            // A nonzero code counts as already granted. Example: with score 120, requirement 100
            // and code 0, Grant sets the code and returns true, and a second call returns false.
            if (!IsDone() || m_code.MyInt != 0)
            {
                return false;
            }
            m_code.MyInt = GenerateCode();
            return true;
        }
    }
}
