/// <summary>
/// Animator states by kind of unit. Each value is the Animator's "State" integer.
/// </summary>
public class ANIMSTATES
{
	public enum Infantry
	{
		RUNNING,
		FIRE,
		DEATH
	}
}
