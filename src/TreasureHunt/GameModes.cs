/*
 * Defines the TreasureHunt difficulty and help-mode enums. EHelpMode holds tutorial steps 0 to 10
 * and tips 11 to 29. Alias names mark the bounds of each range: FirstTuto equals Tuto_0_Jump,
 * LastTuto equals HelpMate, FirstTip equals Death and LastTip equals VisitTipMan. Count, at 30, is
 * one past the last value.
 */
namespace TreasureHunt
{
    public enum EDifficulty
    {
        Normal = 0,
        Hardcore = 1,
        Ironman = 2
    }

    public enum EHelpMode
    {
        Tuto_0_Jump = 0,
        FirstTuto = 0,
        Tuto_1_PreShop = 1,
        Tuto_2_PostShop = 2,
        Tuto_3_PostSave = 3,
        Tuto_4_PreSafe = 4,
        Tuto_5_PostSafe = 5,
        Tuto_6_PreInventory = 6,
        Tuto_7_PostInventory = 7,
        Tuto_8_Portal = 8,
        Tuto_9_Garden = 9,
        HelpMate = 10,
        LastTuto = 10,
        Death = 11,
        FirstTip = 11,
        Garden = 12,
        NewWeaponType = 13,
        QuarterEnergy = 14,
        Gem = 15,
        FullBag = 16,
        FirstBlock = 17,
        SecondBlock = 18,
        OtherBlock = 19,
        LastBlock = 20,
        BestWeapon = 21,
        NewEquipedWeapon = 22,
        VisitedNBlocks = 23,
        SellMinerals = 24,
        BadBelt = 25,
        SellBagContent = 26,
        RefillEnergy = 27,
        DropObjects = 28,
        VisitTipMan = 29,
        LastTip = 29,
        Count = 30
    }
}
