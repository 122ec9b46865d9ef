namespace Com.Google.Android.Gms.Games.Stats {
/// <summary>
/// Player statistics from the game service. Percentiles and probabilities are fractions from 0.0 to
/// 1.0. The 28-day values look ahead from now, and the other values describe past play.
/// </summary>
public interface PlayerStats {

/**
* The player's average session length (in minutes).
*/
float getAverageSessionLength();

/**
* The player's probability of churn within the next 28 days.
*/
float getChurnProbability();

/**
* The number of days since the player last played.
*/
int getDaysSinceLastPlayed();

/**
* The number of purchases the player has made for the game.
*/
int getNumberOfPurchases();

/**
* The total number of sessions for the player.
*/
int getNumberOfSessions();

/**
* The player's session percentile. Percentiles range from 0.0-1.0, where
* 1.0 indicates the player is in the 100th percentile (e.g. they are your
* most loyal player).
*/
float getSessionPercentile();

/**
* The player's spend percentile. Percentiles range from 0.0-1.0, where 1.0
* indicates the player is in the 100th percentile (e.g. they are your
* biggest spender).
*/
float getSpendPercentile();

/**
* The player's probability to spend the game within the next 28 days.
*/
float getSpendProbability();

/**
* The probability the player will become a high spender within the next 28 days.
*/
float getHighSpenderProbability();

/**
* Total spending amount of the player in the next 28 days.
*/
float getTotalSpendNext28Days();
}
}
