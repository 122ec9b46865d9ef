using UnityEngine;

/// <summary>
/// This class handles the naunces of the current level, what kind of forces the player will face, what is the density of this enemy force etc. 
/// </summary>
public class LevelManager {

	//enemy definitions
	private const int ENEMY_T1 = 1;
	private const int ENEMY_T2 = 2;
	private const int ENEMY_T3 = 3;
	private const int ENEMY_T4 = 4;
	private const int ENEMY_BOSS = 5;
	//strategy definitions
	private float mTotalEnemyUnits; 
	private float mEnemyUnitsT1; 
	private float mEnemyUnitsT2;
	private float mEnemyUnitsT3;
	private float mEnemyUnitsT4; 
	private float mEnemyRangeT1; 
	private float mEnemyRangeT2;
	private float mEnemyRangeT3;
	private float mEnemyRangeT4;
	private float mEnemySquadRange;
	private float mHealthT1;
	private float mHealthT2;
	private float mHealthT3;
	private float mHealthT4;
	private float mHealthBoss;
	private int mTotalSquads;
	private int mSquadSize; 
	private int mSquadsT1;
	private int mSquadsT2;
	private int mSquadsT3;
	private int mSquadsT4;
	private int [] mSquadArray;
	private int mCurrentLevelTotalEnemies;
	private bool mBossStatus;

	public int mCurrentLevel = 1;
	/// <summary>
	/// Initializes a new instance of the <see cref="LevelManager"/> class.
	/// </summary>
	public LevelManager()
	{
		mCurrentLevel = PreferenceManager.getLevelNumber();
		if(mCurrentLevel > 10){
			mCurrentLevel = 10;
		}
		calculateEnemyAttackStrategy();
		mCurrentLevelTotalEnemies = (int) (mTotalEnemyUnits - mTotalSquads + mTotalSquads * mSquadSize)/2;

		if(mCurrentLevel % 10 == 0){
			mBossStatus = true;
		}else{
			mBossStatus = false;
		}
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="LevelManager"/> class.
	/// </summary>
	/// <param name="levelNumber">Level number.</param>
	public LevelManager(int levelNumber)
	{
		mCurrentLevel = levelNumber;
		calculateEnemyAttackStrategy();
		mCurrentLevelTotalEnemies = (int) (mTotalEnemyUnits - mTotalSquads + mTotalSquads * mSquadSize);
		if(mCurrentLevel % 10 == 0){
			mBossStatus = true;
		}else{
			mBossStatus = false;
		}
		Debug.Log(mCurrentLevelTotalEnemies);	
	}
	
	/// <summary>
	/// Gets the enemy soldier count.
	/// method is used by enemy spawn controller to determine how to spawn enemy units
	/// </summary>
	/// <returns>The enemy soldier count.</returns>
	public float getEnemySoldierCount(){
		return mEnemyUnitsT1;		
	}
	
	/// <summary>
	/// Gets the enemy commando count.
	/// method is used by enemy spawn controller to determine how to spawn enemy units
	/// </summary>
	/// <returns>The enemy commando count.</returns>
	public float getEnemyCommandoCount(){
		return mEnemyUnitsT4;		
	}
	
	/// <summary>
	/// Gets the enemy tank count.
	/// method is used by enemy spawn controller to determine how to spawn enemy units
	/// </summary>
	/// <returns>The enemy tank count.</returns>
	public float getEnemyTankCount(){
		return mEnemyUnitsT2;		
	}
	
	/// <summary>
	/// Gets the enemy copter count.
	/// method is used by enemy spawn controller to determine how to spawn enemy units
	/// </summary>
	/// <returns>The enemy copter count.</returns>
	public float getEnemyCopterCount(){
		return mEnemyUnitsT3;		
	}

	private void airshooterEnemyStrategy(){
	}

	private void calculateEnemyAttackStrategy()
	{
		
		int r=(mCurrentLevel % 100);
		// a new squad type ever 5 
		
		mEnemyUnitsT1 =((mCurrentLevel - 1) % 5) + 26; 
		mSquadsT1 = (int) (5 + Mathf.Floor((float)(r/20)));
		
		if(r > 5){
			mEnemyUnitsT2 =((mCurrentLevel - 1) % 5) + 5; 
		}else if(r > 10){
			mEnemyUnitsT2 = 2;
		}
		
		// this unit ideally would signify the beginning of the air units 
		if(mCurrentLevel > 10){
			mEnemyUnitsT3 = ((mCurrentLevel - 1) % 5) + 2;
		}
		
		if(mCurrentLevel > 15){
			mEnemyUnitsT4 = ((mCurrentLevel - 1) % 5) + 1;
			mSquadsT4 = (int) (2 + Mathf.Floor((float)(r/20)));
		}

		mSquadSize = mSquadsT1 + mSquadsT2 + mSquadsT3 + mSquadsT4;
		mSquadArray = new int[mSquadSize];
		for(int i = 0; i < mSquadsT1; i++){
			mSquadArray[i] = ENEMY_T1;
		}
		
		for(int i = mSquadsT1; i < mSquadsT1 + mSquadsT2; i++){
			mSquadArray[i] = ENEMY_T2;
		}
		
		for(int i = mSquadsT1 + mSquadsT2; i < mSquadsT1 + mSquadsT2 + mSquadsT3; i++){
			mSquadArray[i] = ENEMY_T3;
		}
		
		for(int i = mSquadsT1 + mSquadsT2 + mSquadsT3; i < mSquadsT1 + mSquadsT2 + mSquadsT3 + mSquadsT4; i++){
			mSquadArray[i] = ENEMY_T4;
		}

		if(mCurrentLevel > 1){
			mTotalSquads = 2 + (r%20)/5;
		}else{
			mTotalSquads = 1 + (r%20)/5;
		}
		
		mTotalEnemyUnits = mEnemyUnitsT1 + mEnemyUnitsT2 + mEnemyUnitsT3 + mEnemyUnitsT4 + mTotalSquads;
		calculateEnemyHealth();
	}
	
	/// <summary>
	/// Calculates the enemy health.
	/// method is used in the enemy strategy,, basically we increase the enemy health with respect to level on a geometrix scale.. the ratio is infinitesmal
	/// but comes out to be significant as we go into advanced levels
	/// </summary>
	private void calculateEnemyHealth(){
		mHealthT1 = 10f;
		for(int i = 0 ; i < mCurrentLevel; i++){
			mHealthT1 = mHealthT1 * 1.01f;
		}
		
		mHealthT2 = 100f;
		for(int i = 0 ; i <  mCurrentLevel - 5; i++){
			mHealthT2 = mHealthT2 * 1.01f;
		}
		
		mHealthT3 = 80f;
		for(int i = 0 ; i <  mCurrentLevel - 10; i++){
			mHealthT3 = mHealthT3 * 1.01f;
		}
		
		mHealthT4 = 200f;
		for(int i = 0 ; i <  mCurrentLevel - 15; i++){
			mHealthT4 = mHealthT4 * 1.01f;
		}

		mHealthBoss = 400f + ((mCurrentLevel / 10) * 100);
	}
	
	/// <summary>
	/// Generates the enemy spawn identifier.
	/// method is used by the LevelRandomManager to create pseudo random numbers to determine the enemy mix at any point of the level,, 
	/// </summary>
	/// <returns>The enemy spawn identifier.</returns>
	public int generateEnemySpawnId(){
		int r=0;
		mTotalEnemyUnits = mEnemyUnitsT1 + mEnemyUnitsT2 + mEnemyUnitsT3 + mEnemyUnitsT4 + mTotalSquads;		
		if(mTotalEnemyUnits > 0){
			if(mCurrentLevel > 1){
				int rSeed = Methods.getRandomNumber(1000);
				mEnemyRangeT1 = (mEnemyUnitsT1 / mTotalEnemyUnits) * 1000;
				mEnemyRangeT2 = mEnemyRangeT1 + (mEnemyUnitsT2 / mTotalEnemyUnits) * 1000;
				mEnemyRangeT3 = mEnemyRangeT2 + (mEnemyUnitsT3 / mTotalEnemyUnits) * 1000;
				mEnemyRangeT4 = mEnemyRangeT3 + (mEnemyUnitsT4 / mTotalEnemyUnits) * 1000;
				mEnemySquadRange = mEnemyRangeT4 + (mTotalSquads / mTotalEnemyUnits) * 1000;
				Debug.Log(rSeed);
				Debug.Log("T1 " + mEnemyRangeT1 + " T2 " + mEnemyRangeT2 + " T3 " + mEnemyRangeT3 + " T4 " + mEnemyRangeT4);

				if(rSeed < mEnemyRangeT1){
					r = ENEMY_T1;
					mEnemyUnitsT1--;
				}else if(rSeed > mEnemyRangeT1 && rSeed < mEnemyRangeT2){
					r = ENEMY_T2;
					mEnemyUnitsT2--;
				}else if(rSeed > mEnemyRangeT2 && rSeed < mEnemyRangeT3){
					r = ENEMY_T3;
					mEnemyUnitsT3--;
				}else if(rSeed > mEnemyRangeT3 && rSeed < mEnemyRangeT4){
					r = ENEMY_T4;
					mEnemyUnitsT4--;
				}else if(rSeed > mEnemyRangeT4 && rSeed < mEnemySquadRange){
					r = -1;
					mTotalSquads--;
				}

			}else{
				if(mEnemyUnitsT1 > 5){
					r = ENEMY_T1;
					mEnemyUnitsT1--;
				}else if(mTotalSquads > 0){
					r = -1;
					mTotalSquads--;
				}else if(mEnemyUnitsT2 > 0){
					r = ENEMY_T2;
					mEnemyUnitsT2--;
				}else if(mEnemyUnitsT3 > 0){
					r = ENEMY_T3;
					mEnemyUnitsT3--;
				}else if(mEnemyUnitsT4 > 0){
					r = ENEMY_T4;
					mEnemyUnitsT4--;
				}else{
					r = ENEMY_T1;
					mEnemyUnitsT1--;
				}
			}
		}else{
			r = 0;
		}
		return r;
	}
	
	/// <summary>
	/// Gets the enemy health.
	/// </summary>
	/// <returns>The enemy health.</returns>
	/// <param name="pEnemyType">P enemy type.</param>
	public float getEnemyHealth(int pEnemyType){
		switch(pEnemyType)
		{
		case ENEMY_T1:
			return mHealthT1;
		case ENEMY_T2:
			return mHealthT2;
		case ENEMY_T3:
			return mHealthT3;
		case ENEMY_T4:
			return mHealthT4;
		case ENEMY_BOSS:
			return mHealthBoss;
		}
		return 0;
	}
	
	/// <summary>
	/// Calculates the level bonus.
	/// Method is used in level completion screen to calculate the bonus given to player 
	/// </summary>
	/// <returns>The level bonus.</returns>
	/// <param name="healthPercent">Health percent.</param>
	public int calculateStagebonus(float healthPercent){
		// 2 pts for stage completion
		int retValue  = 2;
		if(healthPercent >= 70){
			retValue += 2;
		}
		
		if(getBossStatus()){
			retValue += 4;
		}
		
		return retValue;
	}
	
	/// <summary>
	/// Calculates the stage completion cash.
	/// method is used in level completion screen to calculate the money given to player as part of bonus  
	/// </summary>
	/// <returns>The stage completion cash.</returns>
	public int calculateStageCompletionCash(){
		float bonusRatio = Methods.getRandomNumber(500, 700);
		bonusRatio = bonusRatio / 1000;
		float totalResources = Constants.kill_count_copter * getEnemyHealth(ENEMY_T3) 
			+ Constants.kill_count_tank * getEnemyHealth(ENEMY_T2) 
				+ Constants.kill_count_soldier * getEnemyHealth(ENEMY_T1);
		int retValue = (int)(bonusRatio * totalResources);
		if(getBossStatus()){
			retValue += (int)getEnemyHealth(ENEMY_T4);
		}
		return retValue;
	}
	
	/// <summary>
	/// Gets the enemy squad.
	/// </summary>
	/// <returns>The enemy squad.</returns>
	public int[] getEnemySquad(){
		return mSquadArray;
	}
	
	/// <summary>
	/// Loads the level of the next.
	/// method creates a loop structure in the level , by placing a max level cap ,, the player can play the infinite number of levels 
	/// </summary>
	public void loadNextLevel(){
		mCurrentLevel++;
		if(mCurrentLevel > 10){
			mCurrentLevel = 10;
		}
		PreferenceManager.setLevelNumber(mCurrentLevel);
	}
	
	
	#region getters and setters 
	public int getCurrentLevel() {
		return mCurrentLevel;
	}


	public void setCurrentLevel(int mCurrentLevel) {
		this.mCurrentLevel = mCurrentLevel;
	}


	public int getCurrentLevelTotalEnemies()
	{
		return mCurrentLevelTotalEnemies;
	}

	public void setCurrentLevelTotalEnemies(int mCurrentLevelTotalEnemies) {
		this.mCurrentLevelTotalEnemies = mCurrentLevelTotalEnemies;
	}

	public bool getBossStatus()
	{
		return mBossStatus;
	}

	public void setBossStatus(bool mBossStatus) {
		this.mBossStatus = mBossStatus;
	}

	public float getTotalEnemyUnits() {
		return mTotalEnemyUnits;
	}

	public void setTotalEnemyUnits(float mTotalEnemyUnits) {
		this.mTotalEnemyUnits = mTotalEnemyUnits;
	}
	#endregion getters and setters
}
