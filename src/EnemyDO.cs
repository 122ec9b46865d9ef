/*
 * Holds one enemy's type and combat tuning values, and LevelData keeps arrays of them. Fixed
 * kill-point and cash amounts for each enemy kind sit beside them as constants.
 */
using UnityEngine;

[System.Serializable]
public class EnemyDO
    {
        public enum Type
        {
            SoldierMg,
            SoldierRocket,
            Car,
            Tank,
            Helicopter
        }

        public const int KP_SOLDIER = 1;
        public const int KP_COMMANDO = 2;
        public const int KP_COPCAR = 4;
        public const int KP_COPTER = 10;
        public const int KP_TANK = 20;

		public const int CASH_SOLDIER = 10;
		public const int CASH_ROCKET = 15;
		public const int CASH_COPCAR = 65;
		public const int CASH_COPTER = 125;
		public const int CASH_TANK = 365;

        public Type type;
        public float health;
        public float fireDamage;
        public float fireRate;
        public float moveSpeed;
        public float stopDistance;
        public float recycleDelay;

        /// <summary>
        /// Overwrites every field of this instance with the matching field of edo, so one shared
        /// template can be copied into a separate object.
        /// </summary>
        public void copyValues(EnemyDO edo)
        {
            type = edo.type;
            health = edo.health;
            fireDamage = edo.fireDamage;
            fireRate = edo.fireRate;
            moveSpeed = edo.moveSpeed;
            stopDistance = edo.stopDistance;
            recycleDelay = edo.recycleDelay;
        }
    }
