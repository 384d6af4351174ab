/// <summary>
/// Easing function type: maps a progress value t to an eased float.
/// </summary>
public delegate float Easer(float t);
