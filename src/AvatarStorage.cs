/*
 * Avatar variant of JsonStorage that draws its choices from the configured profile avatars and
 * turns a stored name into a sprite, with special cases for a few names.
 */
using System.Collections.Generic;
using QuadaTix.Framework;
using UnityEngine;

public class AvatarStorage : JsonStorage
{
	public AvatarStorage(User user)
	{
		User = user;
		prefix = "Avatar";
	}

	protected override List<Sprite> GetSpritesFromConfig()
	{
		return MonoSingleton<Config>.Instance.ProfileAvatars;
	}

	public override Sprite GetSprite(string spriteName)
	{
		// An empty name yields a blank zero-size sprite rather than null; Get returns an empty
		// name for avatars when none is stored.
		if (string.IsNullOrEmpty(spriteName))
		{
			return Sprite.Create(new Texture2D(0, 0), Rect.zero, Vector2.zero);
		}

		if (spriteName == MonoSingleton<Config>.Instance.UnknownSprite.name)
		{
			return MonoSingleton<Config>.Instance.UnknownSprite;
		}

		if (spriteName == "facebook")
		{
			long fbUserId = User.GetFacebookId();
			return MonoSingletonView<UserFriendManager>.Instance.GetAvatar(fbUserId);
		}

		return MonoSingleton<Config>.Instance.GetProfileAvatar(spriteName);
	}

	public override Sprite GetSprite()
	{
		string spriteName = Get();
		return GetSprite(spriteName);
	}
}
