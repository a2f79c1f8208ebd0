/// <summary>
/// Per-mode energy stored as integers in the user profile under keys that begin with the subclass
/// prefix, "sp" or "mp", plus a countdown that refills energy once per interval. AddTime1Second
/// drives the countdown each second, and the getters read the same stored values. MpEnergy and
/// SpEnergy differ only in that prefix.
/// </summary>
public class Energy
{
	public UserProfile UserProfile;
	protected string prefix = string.Empty;

	#region TimeLeft

	public int GetEnergyTimeLeft()
	{
		int energyTimeLeft = GetInt("EnergyTimeLeft");
		if (energyTimeLeft < 0)
		{
			energyTimeLeft = 0;
		}
		return energyTimeLeft;
	}

	public void SetEnergyTimeLeft(int amount)
	{
		if (amount < 0)
		{
			amount = 0;
		}
		SetInt("EnergyTimeLeft", amount);
	}

	#endregion

	#region Max

	public int GetEnergyMax()
	{
		return GetInt("EnergyMax");
	}

	#endregion

	#region Config

	public int GetEnergyConfigIntervalTime()
	{
		return GetInt("EnergyConfigIntervalTime");
	}

	public int GetEnergyConfigIncreaseAmount()
	{
		return GetInt("EnergyConfigIncreaseAmount");
	}
	#endregion

	#region Amount

	public int GetEnergyAmount()
	{
		return GetInt("Energy");
	}

	public void SetEnergy(int amount)
	{
		SetInt("Energy", amount);
	}

	#endregion

	#region UI Stuff

	public float GetEnergyPercent()
	{
		// Returns -1 at or above the maximum, where there is no refill progress; otherwise it
		// returns the elapsed fraction of the interval. For example, an interval of 300 with 120
		// seconds left gives 0.6.
		if (GetEnergyAmount() >= GetEnergyMax())
		{
			return -1;
		}

		int energyTimeLeft = GetEnergyTimeLeft();
		int configInterval = GetEnergyConfigIntervalTime();

		return 1 - ((float)energyTimeLeft / configInterval);
	}
	#endregion



	protected int GetInt(string key)
	{
		// The key is the prefix followed by the name, e.g. "sp" + "Energy" gives "spEnergy".
		return UserProfile.getInt(prefix + key);
	}

	protected void SetInt(string key, int amount)
	{
		UserProfile.setInt(prefix + key, amount);
	}

	protected void Increase(string key, int amount)
	{
		// Reads, adds and writes back through SetInt, so it skips the clamp to zero in
		// SetEnergyTimeLeft.
		SetInt(key, GetInt(key) + amount);
	}

	protected void Decrease(string key, int amount)
	{
		SetInt(key, GetInt(key) - amount);
	}

	protected System.Collections.Generic.Dictionary<string, object> GetDictionary(string key)
	{
		return UserProfile.getDictionary(prefix + key);
	}

	/// <summary>
	/// Called once per second: counts down, and on reaching zero restarts the interval and grants
	/// the increase. Returns 0 on a grant, the remaining seconds otherwise; with no countdown
	/// running it starts the interval first (-1 if that is zero).
	/// </summary>
	public int AddTime1Second()
	{
		if (GetEnergyTimeLeft() < 1)
		{
			SetEnergyTimeLeft(GetEnergyConfigIntervalTime());
		}

		// Example with an interval of 300: with 1 second left, the count drops to 0, resets to
		// 300, adds the increase to energy and returns 0. With 0 left, the count first becomes
		// 300, then 299 is returned.
		if (GetEnergyTimeLeft() >= 1)
		{
			Decrease("EnergyTimeLeft", 1);

			if (GetEnergyTimeLeft() == 0)
			{
				SetEnergyTimeLeft(GetEnergyConfigIntervalTime());
				// Energy is not capped at GetEnergyMax here.
				SetEnergy(GetEnergyAmount() + GetEnergyConfigIncreaseAmount());

				return 0;
			}

			return GetEnergyTimeLeft();
		}

		return -1;
	}
	
	public bool IsMaxedOut()
	{
		return GetEnergyAmount() >= GetEnergyMax();
	}
	
}

public class MpEnergy : Energy
{
	public MpEnergy(UserProfile userProfile)
	{
		UserProfile = userProfile;
		prefix = "mp";
	}
}

public class SpEnergy : Energy
{
	public SpEnergy(UserProfile userProfile)
	{
		UserProfile = userProfile;
		prefix = "sp";
	}
}
