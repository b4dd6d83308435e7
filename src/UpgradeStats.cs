/// <summary>
/// Holds an id and nine float multipliers, all fixed by the single constructor and exposed only
/// through getters, so an instance never changes after creation.
/// </summary>
public sealed class UpgradeStats
{
	private int id;

	/// <summary>
	/// The initial value of 1 is always overwritten, since the only constructor assigns every
	/// multiplier.
	/// </summary>
	private float damageScale = 1f;

	private float rangeScale = 1f;

	private float cooldownScale = 1f;

	private float ammoScale = 1f;

	private float spreadScale = 1f;

	private float recoilScale = 1f;

	private float reloadScale = 1f;

	private float powerScale = 1f;

	private float weightScale = 1f;

	/// <summary>
	/// Arguments are taken in the order damage, range, cooldown, ammo, spread, recoil, reload,
	/// power, weight, and none is checked or clamped.
	/// </summary>
	public UpgradeStats(int idValue, float damage, float range, float cooldown, float ammo, float spread, float recoil, float reload, float power, float weight)
	{
		this.id = idValue;
		this.damageScale = damage;
		this.rangeScale = range;
		this.cooldownScale = cooldown;
		this.ammoScale = ammo;
		this.spreadScale = spread;
		this.recoilScale = recoil;
		this.reloadScale = reload;
		this.powerScale = power;
		this.weightScale = weight;
	}

	public int GetId()
	{
		return this.id;
	}

	public float GetDamageScale()
	{
		return this.damageScale;
	}

	public float GetRangeScaleValue()
	{
		return this.rangeScale;
	}

	public float GetCooldownScale()
	{
		return this.cooldownScale;
	}

	public float GetAmmoScale()
	{
		return this.ammoScale;
	}

	public float GetSpreadScale()
	{
		return this.spreadScale;
	}

	public float GetRecoilScale()
	{
		return this.recoilScale;
	}

	public float GetReloadScale()
	{
		return this.reloadScale;
	}

	public float GetPowerScale()
	{
		return this.powerScale;
	}

	public float GetWeightScale()
	{
		return this.weightScale;
	}
}
