/*
 * Replaces the Image's sprite, first destroying the outgoing sprite's texture when that sprite is
 * not packed.
 */
using UnityEngine;
using UnityEngine.UI;
using QuadaTix.Framework;

public class SpriteSetter : MonoBehaviour
{
	[SerializeField] Image image;

	public void Set(Sprite sprite)
	{
		if (image.sprite != null && !image.sprite.packed && image.sprite.texture != null) {
			Destroy(image.sprite.texture);
		}
		image.sprite = sprite;
	}
}
