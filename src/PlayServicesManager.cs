/*
 * Wraps Unity's Social API for sign-in, survival-kill leaderboard reporting and achievement hooks,
 * all through static members with no instance state. SignIn authenticates the local user, and its
 * callback uploads the best survival kill count stored in PreferenceManager when it is above zero.
 * SubmitScoreSurvialKills, ShowLeaderboard and UnlockAchievement each check
 * Social.localUser.authenticated first, so callers can use them at any time without checking
 * sign-in themselves. ShowLeaderboard falls back to SignIn when the user is not authenticated, so
 * the leaderboard UI opens only on a later call.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class PlayServicesManager
{

		/// <summary>
		/// Leaderboard identifier that SubmitScoreSurvialKills passes to Social.ReportScore; the A_
		/// constants below are achievement identifier strings.
		/// </summary>
		public const string LEADERBOARD_ID_SURVIVAL_KILLS = "LEADERBOARD_ID_SURVIVAL_KILLS_PLACEHOLDER";
		public const string A_FIRST_HUNT = "ACHIEVEMENT_ID_FIRST_HUNT_PLACEHOLDER";
		public const string A_FIVE_HUNT = "ACHIEVEMENT_ID_FIVE_HUNT_PLACEHOLDER";
		public const string A_TEN_HUNT = "ACHIEVEMENT_ID_TEN_HUNT_PLACEHOLDER";
		public const string A_TWENTY_HUNT = "ACHIEVEMENT_ID_TWENTY_HUNT_PLACEHOLDER";
		public const string A_FIFTY_HUNT = "ACHIEVEMENT_ID_FIFTY_HUNT_PLACEHOLDER";
		public const string A_HUNDRED_HUNT = "ACHIEVEMENT_ID_HUNDRED_HUNT_PLACEHOLDER";
		public const string A_TWO_FIFTY_HUNT = "ACHIEVEMENT_ID_TWO_FIFTY_HUNT_PLACEHOLDER";
		public const string A_FIVE_HUNRDRED_HUNT = "ACHIEVEMENT_ID_FIVE_HUNDRED_HUNT_PLACEHOLDER";
		public const string A_FIRST_ROAST = "ACHIEVEMENT_ID_FIRST_ROAST_PLACEHOLDER";
		public const string A_JUST_STARTED = "ACHIEVEMENT_ID_JUST_STARTED_PLACEHOLDER";//5
		public const string A_JOB_WELL_DONE = "ACHIEVEMENT_ID_JOB_WELL_DONE_PLACEHOLDER";//10
		public const string A_HALF_WAY_DONE = "ACHIEVEMENT_ID_HALF_WAY_DONE_PLACEHOLDER";//20
		public const string A_THREAT_ELIMINATED = "ACHIEVEMENT_ID_THREAT_ELIMINATED_PLACEHOLDER";//50
		public const string A_NEW_IN_BUSSINESS = "ACHIEVEMENT_ID_NEW_IN_BUSINESS_PLACEHOLDER";
		public const string A_GETTING_USE_TO = "ACHIEVEMENT_ID_GETTING_USE_TO_PLACEHOLDER";
		public const string A_CONTRACT_HUNTER = "ACHIEVEMENT_ID_CONTRACT_HUNTER_PLACEHOLDER";
		public const string A_BEAST_HUNTER = "ACHIEVEMENT_ID_BEAST_HUNTER_PLACEHOLDER";
		public const string A_DRAGON_EATER = "ACHIEVEMENT_ID_DRAGON_EATER_PLACEHOLDER";
		public const string A_TASTE_OF_FINER_LIFE = "ACHIEVEMENT_ID_TASTE_OF_FINER_LIFE_PLACEHOLDER";
		public const string A_CLASSY_HUNTER = "ACHIEVEMENT_ID_CLASSY_HUNTER_PLACEHOLDER";
		public const string A_STYLISH_DRAGON_KILLER = "ACHIEVEMENT_ID_STYLISH_DRAGON_KILLER_PLACEHOLDER";
		public const string A_FIRST_UPGRADE = "ACHIEVEMENT_ID_FIRST_UPGRADE_PLACEHOLDER";//10
		public const string A_SUPER_CHARGED = "ACHIEVEMENT_ID_SUPER_CHARGED_PLACEHOLDER";//50
		public const string A_RIFLE_MAN = "ACHIEVEMENT_ID_RIFLE_MAN_PLACEHOLDER";//100
		public const string A_MACHINE_GUNNER = "ACHIEVEMENT_ID_MACHINE_GUNNER_PLACEHOLDER";//500
		public const string A_EXOTIC_COLLECTOR = "ACHIEVEMENT_ID_EXOTIC_COLLECTOR_PLACEHOLDER";//5 unqiue gun
		public const string A_GUNS_COLLECTOR = "ACHIEVEMENT_ID_GUNS_COLLECTOR_PLACEHOLDER";//10 unique gun
		public const string A_Exquisite_GUN_COLLECTOR = "ACHIEVEMENT_ID_EXQUISITE_GUN_COLLECTOR_PLACEHOLDER";
		public const string A_UNTOUCHABLE1 = "ACHIEVEMENT_ID_UNTOUCHABLE1_PLACEHOLDER";
		public const string A_UNTOUCHABLE5 = "ACHIEVEMENT_ID_UNTOUCHABLE5_PLACEHOLDER";
		public const string A_UNTOUCHABLE10 = "ACHIEVEMENT_ID_UNTOUCHABLE10_PLACEHOLDER";
		public const string A_UNTOUCHABLE50 = "ACHIEVEMENT_ID_UNTOUCHABLE50_PLACEHOLDER";
		/// <summary>
		/// A UnityException thrown while starting authentication is caught and ignored, so a failed
		/// start leaves the user signed out without a callback.
		/// </summary>
		public static void SignIn(){
				//handle null object reference
				try{
						// The callback ignores success; after a failed sign-in the call to
						// SubmitScoreSurvialKills returns early because localUser is still
						// unauthenticated.
						Social.localUser.Authenticate(delegate(bool success) {
								int bestKills = PreferenceManager.getSurvivalMax(); 
								if(bestKills > 0){
										SubmitScoreSurvialKills(bestKills);
								}
						});
				}catch(UnityException){
				}
		}

		public static Boolean isSignedIN(){
				if (!Social.localUser.authenticated) {
						return false; 
				}	
				return true; 
		}
		/// <summary>
		/// Nothing is reported while signed out, so a stored best score reaches the leaderboard
		/// only through the upload in a later SignIn callback.
		/// </summary>
		public static void SubmitScoreSurvialKills (int KIllS) {
				if (!Social.localUser.authenticated) return; 
				Social.ReportScore (KIllS, LEADERBOARD_ID_SURVIVAL_KILLS, OnSubmitScore);
		}
		/// <summary>
		/// Completion callback for ReportScore; it only logs the result and does not retry.
		/// </summary>
		static void OnSubmitScore (bool result) {
				Debug.Log("GPGUI: OnSubmitScore: " + result);
		}
		/// <summary>
		/// When signed out this starts sign-in and returns without showing the UI, so the player
		/// must call it again once authenticated.
		/// </summary>
		public static void ShowLeaderboard () {
				if (!Social.localUser.authenticated) {
						SignIn();
				}else{
						Social.ShowLeaderboardUI();
				}
		}
		#region Leaderboard and achievements	
		public static void UnlockAchievement(string achievementId){
				if (!Social.localUser.authenticated) return;
		}
		public static void OnUnlockAC(bool result){
		}


		public static void ShowAchievement () {
		}
		#endregion
}
