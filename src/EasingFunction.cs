/// <summary>
/// Easing curve signature: takes start, end and a value, and returns a float.
/// </summary>
public delegate float EasingFunction(float start,float end,float Value);
