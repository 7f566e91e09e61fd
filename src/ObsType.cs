/// <summary>
/// Kinds of corridor patients: walking ones, ones standing in their lane, and crutch walkers that
/// come out of a door first.
/// </summary>
public enum ObsType
{
    Walking,
    Standing,
    Crutch
}
