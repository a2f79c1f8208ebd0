using UnityEngine;
using UnityEngine.UI;

namespace QuadaTix.Framework
{
	/// <summary>
	/// A Button on the same object whose clicks run ButtonAction.
	/// </summary>
	public abstract class BaseButton : MonoBehaviour
	{
		protected Button UIButton;

		private void Awake()
		{
			UIButton = GetComponent<Button>();
			UIButton.onClick.AddListener(ButtonAction);
		}

		protected abstract void ButtonAction();
	}
}
