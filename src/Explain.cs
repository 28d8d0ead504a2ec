/// <summary>
/// Three named values, THREE, SIX and PREDI, numbered 0 to 2.
/// </summary>
public enum Explain
{
    THREE = 0,
    SIX = 1,
    PREDI = 2
}
