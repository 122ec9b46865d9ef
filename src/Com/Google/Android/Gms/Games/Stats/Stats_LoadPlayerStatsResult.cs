/*
 * A result type that exposes the loaded PlayerStats on top of Result.
 */
namespace Com.Google.Android.Gms.Games.Stats {
public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
PlayerStats getPlayerStats();
}
}
