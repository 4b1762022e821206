/// <summary>
/// The base of the game's managers, which live on the game's first object.
/// </summary>
public class Manager : Base
{
}
