/*
 * Stores a user's resource counts in its data under the lower-cased resource name. Single-player
 * and multiplayer energy are the exception: get, set, increase and decrease route them to the
 * profile's Energy objects. Non-energy decreases go through only when enough is held, while energy
 * can be decreased freely.
 */
using QuadaTix.Framework;

public class UserCurrency : DataObject
{
	public UserCurrency () : base ()
	{
	}

	public int get (ResourceType resourceType)
	{
		switch (resourceType)
		{
			case ResourceType.SpEnergy:
				return MonoSingleton<UserManager>.Instance.currentUser.profile.SpEnergy.GetEnergyAmount();
			case ResourceType.MpEnergy:
				return MonoSingleton<UserManager>.Instance.currentUser.profile.MpEnergy.GetEnergyAmount();
			default:
				// For example, FiftyFiftyJoker is read from the key "fiftyfiftyjoker".
				return this.getInt(resourceType.ToString().ToLower());
		}
	}
	
	public void set (ResourceType resourceType, int amount)
	{
		switch (resourceType)
		{
			case ResourceType.SpEnergy:
				MonoSingleton<UserManager>.Instance.currentUser.profile.SpEnergy.SetEnergy(amount);
				break;
			case ResourceType.MpEnergy:
				MonoSingleton<UserManager>.Instance.currentUser.profile.MpEnergy.SetEnergy(amount);
				break;
			default:
				this.setInt(resourceType.ToString().ToLower(), amount);
				break;
		}
	}
	
	public bool decrease (ResourceType resourceType, int amount)
	{
		// Energy decreases always succeed and can take the amount below zero.
		if (resourceType == ResourceType.SpEnergy)
		{
			this.set(ResourceType.SpEnergy, this.get(ResourceType.SpEnergy) - amount);
			return true;
		}

		if (resourceType == ResourceType.MpEnergy)
		{
			this.set(ResourceType.MpEnergy, this.get(ResourceType.MpEnergy) - amount);
			return true;
		}

		string resourceName = resourceType.ToString().ToLower();

		// Example: holding 2 and decreasing by 3 returns false and leaves 2 stored.
		if (this.has(resourceType, amount))
		{
			this.setInt(resourceName, this.get(resourceType) - amount);
			return true;
		}
		return false;
	}
	
	public void increase (ResourceType resourceType, int amount)
	{
		if (resourceType == ResourceType.SpEnergy)
		{
			this.set(ResourceType.SpEnergy, this.get(ResourceType.SpEnergy) + amount);
			return;
		}

		if (resourceType == ResourceType.MpEnergy)
		{
			this.set(ResourceType.MpEnergy, this.get(ResourceType.MpEnergy) + amount);
			return;
		}

		string resourceName = resourceType.ToString().ToLower();
		this.setInt(resourceName, this.get(resourceType) + amount);
	}

	public void reset(ResourceType resourceType)
	{
		// Writes the lower-cased key directly, even for the energy types, so the Energy storage is
		// not touched.
		string resourceName = resourceType.ToString().ToLower();
		this.setInt(resourceName, 0);
	}
	
	public bool has (ResourceType resourceType, int count = 1)
	{
		return this.get(resourceType) >= count;
	}

	public void SetDefaultValues()
	{
		// Clearing first drops every earlier resource; a resource listed twice in the defaults
		// keeps its first amount.
		data.Clear();
		var defaultResources = QuadaTix.Framework.MonoSingleton<Config>.Instance.DefaultResources;

		foreach (ResourceEntry resource in defaultResources)
		{
			string resourceName = resource.ResourceType.ToString().ToLower();

			if (this.data.ContainsKey(resourceName))
			{
				continue;
			}

			this.data.Add(resourceName, resource.Amount);
		}
	}

	public static ResourceType GetRandomResourceType()
	{
		var values = (ResourceType[]) System.Enum.GetValues(typeof(ResourceType));
		// Range with integer bounds excludes the maximum, so every enum value, the energy types
		// included, can be picked.
		return values[UnityEngine.Random.Range(0, values.Length)];
	}
}
