/// <summary>
/// The project's own layers, from layer 8 on (the project setting Unity keeps in its TagManager).
/// </summary>
public static class TagManager
{
    public static readonly string[] layers = { "Vehicle", "Ground" };
}
