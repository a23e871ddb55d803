/// <summary>
/// What lies on each side of a grid node: nothing, the node it grew from, or one grown from it.
/// </summary>
public enum GridTypes
{
    Empty,
    Parent,
    Son
}
