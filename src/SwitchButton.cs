/*
 * Button used as an on/off switch: each click flips _isActive, shows it by forcing the Highlighted
 * (on) or Pressed (off) look, and raises UpdateActiveHandler with the new value. SetDefault sets
 * the value from code, and it raises the event too.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SwitchButton : Button
{
	public event Action<bool> UpdateActiveHandler;

	private bool _isActive;

	private bool _stopSystem;

	public bool GetIsActive()
	{
		return _isActive;
	}

	protected override void Start()
	{
		base.Start();
		UpdateState();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	public void SetDefault(bool active)
	{
		_isActive = active;
		UpdateState();
		OnUpdateActive();
	}

	public override void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnPointerClick(eventData);
		_isActive = !_isActive;
		UpdateState();
		OnUpdateActive();
	}

	public override void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnPointerExit(eventData);
	}

	protected override void DoStateTransition(SelectionState state, bool instant)
	{
		// Lets Unity's own state transition run only once; later hover, press and select changes
		// are dropped so the forced switch look stays.
		if (!_stopSystem)
		{
			_stopSystem = true;
			base.DoStateTransition(state, instant);
		}
	}

	private void UpdateState()
	{
		if (_isActive)
		{
			// Calls the base directly so the _stopSystem gate cannot block it.
			base.DoStateTransition(SelectionState.Highlighted, false);
		}
		else
		{
			base.DoStateTransition(SelectionState.Pressed, false);
		}
	}

	protected virtual void OnUpdateActive()
	{
		if (UpdateActiveHandler != null)
			UpdateActiveHandler(_isActive);
	}
}
