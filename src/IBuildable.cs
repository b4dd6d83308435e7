/// <summary>
/// Adds to placeable, describable, binary-writable and bindable items a set of float stat getters
/// such as speed, range and damage, tier and stack accessors, an owner, an ItemKind state, a
/// HeroMode, a TreasureHero holder, Activate and IsReady.
/// </summary>
public interface IBuildable : IPlaceable, Base.IDescriptible, Base.IDescriptibleBase, Base.IBinaryWritable, IBindable
{
    IntArrayHolder GetOwner();
    ItemKind GetState();
    float GetSpeed();
    float GetRange();
    float GetDamage();
    float GetHealth();
    float GetArmor();
    float GetWeight();
    float GetScale();
    float GetRadius();
    float GetDelay();
    float GetCharge();
    float GetBonus();
    int GetSlot();
    int GetTier();
    int GetStack();
    void SetTier(int tier);
    void SetStack(int stack);
    bool Activate(bool active);
    HeroMode GetMode();
    void SetMode(HeroMode mode);
    TreasureHero GetHolder();
    void SetHolder(TreasureHero hero);
    bool IsReady();
}
