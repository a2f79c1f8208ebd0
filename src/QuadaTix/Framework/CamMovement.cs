using UnityEngine;

namespace QuadaTix.Framework
{
	/// <summary>
	/// Base of a camera moved by dragging: while enabled, each frame's mouse or touch drag in
	/// pixels goes to DoAction. The latest one awoken is the active camera (CamConfig).
	/// </summary>
	public abstract class CamMovement : MonoBehaviour, ICam
	{
		public static CamMovement Active { get; private set; }

		private bool _enabled = true;
		private bool _dragging;
		private Vector3 _lastPosition;

		protected virtual void Awake()
		{
			Active = this;
		}

		protected virtual void Start()
		{
		}

		private void Update()
		{
			if (!_enabled || !Input.GetMouseButton(0))
			{
				_dragging = false;
				return;
			}
			Vector3 position = Input.mousePosition;
			if (_dragging)
			{
				DoAction(new Vector2(position.x - _lastPosition.x, position.y - _lastPosition.y));
			}
			_lastPosition = position;
			_dragging = true;
		}

		protected abstract void DoAction(Vector2 drag);

		public void DoEnable()
		{
			_enabled = true;
		}

		public void DoDisable()
		{
			_enabled = false;
		}
	}
}
