namespace AnimationOrTween
{
	/// <summary>
	/// Input events that can start a tween or animation.
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	// Actions that can be set to occur when the animations are finished playing
	public enum DisableCondition
	{
		/// <summary>
		/// Negative, zero and positive follow the direction values below.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	// Actions that can be set to occur when the animation is disabled
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	// Direction that tween will be moving the object in
	public enum Direction
	{
		/// <summary>
		/// Sign gives the play direction; 0 flips the current one.
		/// </summary>
		Reverse = -1, 
		Toggle = 0,
		Forward = 1,
	}
}
