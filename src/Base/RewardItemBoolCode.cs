/*
 * Completion is read from a shared BoolClass flag that the caller supplies. Granting sets that
 * flag and writes a newly generated code into a shared IntClass that the caller also owns.
 */
using BaseDataTypes;
using Microsoft.Xna.Framework;

namespace Base
{
    // A reward earned once: a_flag tells whether it is earned, a_code receives its code when it is granted.
    public class RewardItemBoolCode : BaseRewardItem
    {
        private BoolClass m_flag;
        private IntClass m_code;

        public RewardItemBoolCode(string a_header, Color a_headerColor, Point a_gridSize, string a_gridContentID, string a_rewardId, string a_descriptionFile, Point a_headerGridCellOffset, BoolClass a_flag, IntClass a_code)
            : base(a_header, a_headerColor, a_gridSize, a_gridContentID, a_rewardId, a_descriptionFile, a_headerGridCellOffset)
        {
            m_flag = a_flag;
            m_code = a_code;
        }

        public override bool IsDone()
        {
            return m_flag.MyBool;
        }

        public override bool Grant()
        {
            // Granting works only once: after the flag is set, later calls return false and leave
            // the stored code as it is.
            if (m_flag.MyBool)
            {
                return false;
            }
            m_flag.MyBool = true;
            m_code.MyInt = GenerateCode();
            return true;
        }
    }
}
