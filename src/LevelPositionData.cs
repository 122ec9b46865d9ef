/*
 * Describes one enemy placement through public fields: the prefab index (0 to 5), its stance, item
 * drops and flags, combat stats, alert links to guard ids, a target cell and an activation delay
 * in seconds.
 */
using UnityEngine;

public class LevelPositionData : MonoBehaviour 
{
    [Range(0, 5)]
    public int prefabID;

    public enum PositionType
    {
        STANDING,
        STANDINGANGRY
    }
    

    public PositionType type;

    public int dropValue;
    public Bonus.BonusType dropType = Bonus.BonusType.NONE;

    public float health = 10f;
    public float damage = 5f;
    public float runThreshold = 0;
    public bool have_key;

	public bool have_gift;
	public bool have_gun;
	public bool dropUniform = false;
	public bool have_card;
	public bool hasAlertAI = false;
	public bool canReportToGuards = false;
	public int aiID = -1;
	public int[] guardsIDs ;
	
	public Transform targetCellposition;
	public float ActivateAfter;//based on sec 
	public bool is_superMove_enemy;
	public bool is_need_to_chase;
}
