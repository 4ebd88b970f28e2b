/*
 * Moves a sprite through a linked chain of QueueState values. Whenever a state is applied, its
 * sprite is shown and its Value set to 1. The next state takes over once its threshold test
 * passes. A current state whose Value is set back to 0 is applied again when its own test passes.
 */
using UnityEngine;

namespace Cola.Components
{
	public class QueueSprite : MonoBehaviour
    {
		[SerializeField]
		private SpriteRenderer _renderer;
		[SerializeField]
		private QueueState _begin;

		[SerializeField]
		private string _stateGuid;
		private QueueState _current;

		private void Update()
		{
			if (_current == null)
			{
				_current = _begin;
				Set();
			}

			if (_current.Value == 0)
			{
				// reset
				if (_current.In())
				{
					Set();
				}
			}
			else if (_current.Next != null)
			{
				// advance
				if (_current.Next.In())
				{
					_current = _current.Next;
					Set();
				}
			}
			else
			{
				if (_renderer.sprite != _current.Sprite)
				{
					Set();
				}
			}
			_stateGuid = _current.Guid.Value;
		}

		private void Set()
		{
			_renderer.sprite = _current.Sprite;
			_current.Value = 1;
		}
	}


	public class QueueState : AbstractValue
	{
		private double _value;

		[SerializeField]
		public Sprite Sprite;
		[SerializeField]
		public AbstractValue Condition; // 1 to reset
		[SerializeField]
		private Threshold _threshold;

		[SerializeField]
		public QueueState Next;

		public override double Value
		{
			get { return _value; }
			set { _value = value; }
		}

		public bool In()
		{
			// A state with no Condition always passes.
			return Condition == null || _threshold.In(Condition.Value);
		}
	}
}
