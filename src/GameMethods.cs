/*
 * A level's kill points are the kills multiplied by the points per enemy.
 */
using UnityEngine;

public class GameMethods 
{
    
    public static int calculateLevelKillPoints(int enemiesKilled,int perEnemyKP)
    {

        return enemiesKilled * perEnemyKP;

    }
}
