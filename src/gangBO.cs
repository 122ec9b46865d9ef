/// <summary>
/// A gang as the game server lists it.
/// </summary>
public class gangBO
{
}
