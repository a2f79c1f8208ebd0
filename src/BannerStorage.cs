/*
 * Banner variant of JsonStorage whose names come from the configured profile banners and are
 * stored under keys ending in Banner.
 */
using System.Collections.Generic;
using QuadaTix.Framework;
using UnityEngine;

public class BannerStorage : JsonStorage
{
	public BannerStorage(User user)
	{
		User = user;
		prefix = "Banner";
	}

	protected override List<Sprite> GetSpritesFromConfig()
	{
		return MonoSingleton<Config>.Instance.ProfileBanners;
	}
}
