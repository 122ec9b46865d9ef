/// <summary>
/// Gun ids, one-based as the store and the player's gun slots count them.
/// </summary>
public enum WEAPONS
{
	AIR_PISTOL = 1
}
