/// <summary>
/// Screen aspect classes: 16:9, 4:3, 16:10 and the rest (CameraAspectBehaviour).
/// </summary>
public enum Aspects
{
    wide,
    iPad,
    t1610,
    other
}

public enum DifficultStates
{
    none,
    five
}

public enum SwipeStates
{
    None,
    Up,
    Down
}
