using Abandoned;
using UnityEngine;
using Zenject;

namespace Cola.Components
{
	/// <summary>
	/// Shows, hides or toggles a target object when interacted with, registering itself at the
	/// given priority.
	/// </summary>
	public class ButtonActivator : MonoBehaviour, IInteractable
	{
		public enum ActivationType { Toggle, Activate, Deactivate }

		[SerializeField]
		private GameObject _target;
		[SerializeField]
		private ActivationType _kind;
		[SerializeField]
		private int _priority;

		private Collider2D _collider;

		[Inject]
		private readonly Signals.RegisterInteractable _registerInteractable;

		private void OnEnable()
		{
			// The 2D collider is used only when no 3D collider is present; otherwise _collider
			// stays null and Overlap returns false.
			if (GetComponent<Collider>() == null)
			{
				_collider = GetComponent<Collider2D>();
			}
			_registerInteractable.Fire(this, _priority);
		}

		public bool Overlap(Vector2 point)
		{
			return _collider != null && _collider.OverlapPoint(point);
		}

		public void Interact()
		{
			switch (_kind)
			{
				case ActivationType.Activate:
					_target.SetActive(true);
					break;
				case ActivationType.Deactivate:
					_target.SetActive(false);
					break;
				case ActivationType.Toggle:
					// Uses activeSelf, so a target hidden by its parent still toggles its own state.
					_target.SetActive(!_target.activeSelf);
					break;
			}
		}
	}
}
