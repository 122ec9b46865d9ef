using UnityEngine;

public class LevelData : ScriptableObject
{
    public enum UnitType
    {
        Cops,
        Gangsters
    }
    
    public enum MissionType
    {
        StandAndDeliver,
        PointAtoB
    }

    public UnitType unitType;
    public MissionType missionType;

    // Stand And Deliver
    [Range(0,7)]public int SADLevelPosition = 0;
    
    // PointA To B
    [Range(0, 6)]
    public int PABLevelPosition = 0;
    public int PABStartEnemyCount = 0; // Initially spawned.
    public int PABEscapeCount = 0; // Once these many enemies are killed, Go to next target.

    // Common stuffs
    [Range(1f,10f)]public float startDelay;
    public float levelTime = 0;

    /// <summary>
    /// enemyCount and enemyData share one type index, because SADLevelManager reads both with the
    /// same id. enemyData needs at least as many entries as enemyCount.
    /// </summary>
    public int[] enemyCount;
    public EnemyDO[] enemyData;
}
