/*
 * Static helpers shared by the game: random numbers and shuffles, value mapping for progressions,
 * pause state, sound and music playback gated by preferences and flags, a cached player lookup, a
 * counting text animation, string subsets, and level loading from Resources. Pause state lives in
 * isPausedVar and GAME_TIMESCALE. pauseGame and resumeGame keep these in step with Time.timeScale,
 * and _sync with PauseRoutine lets a coroutine wait until the scale is back at 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Methods
{
	public static float GAME_TIMESCALE                  = 1f;
	public static bool isPausedVar                     = false;
	
	public static bool isSoundEnabled                   = true;
	public static bool isMusicEnabled                   = true;
	private static GameObject playerObj;
	
	
	public static int getRandomNumber(int pRange)
	{
		// Integer Random.Range excludes the upper bound, so results run from 0 to pRange - 1.
		return Random.Range(0,pRange);
	}
	
	public static int getRandomNumber(int pMin, int pMax)
	{
		int diffRange = pMax - pMin;
		// Results run from pMin to pMax - 1.
		int randamRange = Random.Range(0,diffRange);
		return  pMin + randamRange;
	}
	
	public static float getPercentage(float min, float max, float current)
	{
		// Fraction of the way from min to max: min 10, max 20 and current 15 give 1 - (-5 / -10) =
		// 0.5.
		return 1 - ((min - current)/(min - max));
	}
	
	public static float getIncrementValue(float min, float max ,float current, float step)
	{
		// Geometric interpolation: with min 1, max 100 and step 2 the factor is 10, so current 1
		// gives 10 and current 2 gives 100.
		float mulFac = Mathf.Pow(max/min, 1f/step);
		return min * Mathf.Pow (mulFac, current);
	}
	
	public static void Shuffle(List<GameObject> list)
	{
		System.Random rnd = new System.Random();
		int n = list.Count; 
		while (n > 1)
		{
			n--;
			// Fisher-Yates: each position, from the end, swaps with a random index at or below it,
			// so every order is equally likely.
			int k = rnd.Next(n + 1); 
			var value = list[k]; 
			list[k] = list[n]; 
			list[n] = value;
		} 
	}
	
	public static void Shuffle(int[] list)
	{
		System.Random rnd = new System.Random();
		int n = list.Length; 
		while (n > 1)
		{
			n--;
			int k = rnd.Next(n + 1); 
			var value = list[k]; 
			list[k] = list[n]; 
			list[n] = value;
		} 
	}
	
	public static void Shuffle(GameObject[] list)
	{
		System.Random rnd = new System.Random();
		int n = list.Length; 
		while (n > 1)
		{
			n--;
			int k = rnd.Next(n + 1); 
			var value = list[k]; 
			list[k] = list[n]; 
			list[n] = value;
		} 
	}
	
	public static Coroutine _sync(MonoBehaviour onBehaviour) 
	{ 
		// Returns null when not paused or when the object is inactive, so callers can yield the
		// result either way.
		if(GAME_TIMESCALE == 1f)
			return null; 
		if(!onBehaviour.gameObject.activeSelf) 
			return null;
		
		return onBehaviour.StartCoroutine(PauseRoutine());
	}
	
	public static IEnumerator PauseRoutine()
	{
		while (GAME_TIMESCALE != 1)
			yield return new WaitForFixedUpdate();
		
		yield return new WaitForEndOfFrame();
	}
	
	
	public static bool isPaused()
	{
		return isPausedVar;
	}
	
	public static bool pauseGame()
	{
		// The guards make repeated pause or resume calls do nothing; each call returns the
		// resulting paused state.
		if(!isPausedVar)
		{
			isPausedVar = true;
			GAME_TIMESCALE = 0f;
			Time.timeScale = GAME_TIMESCALE;
		}
		return isPausedVar;
	}

	public static bool resumeGame()
	{
		if(isPausedVar)
		{
			isPausedVar = false;
			GAME_TIMESCALE = 1f;
			Time.timeScale = GAME_TIMESCALE;
		}
		return isPausedVar;
	}

	
	public static float getAngle(Vector2 destVect, Vector2 startVect)
	{
		float deltax = destVect.x - startVect.x;
		float deltay = destVect.y - startVect.y;
		// Angle in radians from startVect to destVect, between -π and π.
		float angle = Mathf.Atan2(deltay,deltax);
		
		return angle;
	}
	
	public static float Sign(float number)
	{
		return (number < 0)? -1 : ((number > 0)? 1 : 0);
	}
	
	public static void UpdateText(TextMesh txt, string txtStr)
	{
		txt.text = ""+txtStr;
	}
	
	public static void playSound(AudioSource sound)
	{
		// The saved sound preference is checked first, and a clip that is already playing is not
		// restarted.
		if(!PreferenceManager.getSoundStatus()) 
			return;

		if(sound == null)
			return;
		if(isSoundEnabled)
		{
			if(!sound.isPlaying)
				sound.Play();
		}
	}

	public static void playPoolSound(GameObject soundObj)
	{
		if(!PreferenceManager.getSoundStatus()) 
			return;

		soundObj.PlaySound();
	}
	
	public static void stopSound(AudioSource sound)
	{
		if(sound == null)
			return;
		sound.Stop();
	}
	
	public static void playMusic(AudioSource sound)
	{
		if(sound == null)
		{
			return;
		}
		if(isMusicEnabled)
			sound.Play();
	}
	
	public static void stopMusic(AudioSource sound)
	{
		if(sound == null)
			return;
		sound.Stop();
	}
	
	public static GameObject getPlayer()
	{
		// Caches the Player-tagged object and looks it up again only after the cached one is
		// destroyed.
		if(playerObj == null)
			playerObj = GameObject.FindGameObjectWithTag("Player").gameObject;
		
		return playerObj;
	}
	
	public static void AnimateText(MonoBehaviour mono,TextMesh txt, int from, int to, float time)
	{ 
		mono.StartCoroutine(animateTextCoroutine(txt, from, to, time));
	}

	private static IEnumerator animateTextCoroutine(TextMesh txt, float from, float to, float time)
	{
		// Counts at a constant rate, so 0 to 100 over 2 s advances 50 per second. The text shows
		// truncated values and ends exactly on to.
		float speed = (to - from) / time;

		if (speed > 0)
        {

            while (from < to)
			{
                from += speed * Time.deltaTime;
				yield return null;
				
				txt.text = ""+(int)from;
			}
        }
        else
        {
            while (from > to)
            {
                from += speed * Time.deltaTime;
				yield return null;

                txt.text = "" + (int)from;
            }
        }
       
        txt.text = "" + (int) to;
	}

	public static List<string> generateSubset (string val)
	{
		string word = val;
		List<string> stringSet = new List<string>();
		// Utilize the similarities between Binary Trees and Subsets
		for (int i = 1; i < word.Length; i++) {
			// New nodes are the data of the new element * existing nodes
			stringSet.Add(""+word[i-1]);
			// Tracing "abc": after i = 1 the list is a, ab; i = 2 adds b, then ac, abc and bc; the
			// final line adds c, giving all 7 non-empty subsets in character order.
			List<string> newSubset = new List<string>();
			for (int j = 0; j < stringSet.Count; j++) {
				string newNode = stringSet[j] + word[i];
				newSubset.Add(newNode);
			}
			// Add the new nodes to the set of subsets
			stringSet.AddRange(newSubset);
		}
		stringSet.Add(""+word[word.Length-1]);
		stringSet = SelectionSort(stringSet);
		return stringSet;
	}

	public static List<string> SelectionSort(List<string> array)
	{
		// Sorts in place by length only, shortest first; selection sort may reorder strings of
		// equal length.
		for(int i = 0; i<array.Count-1; i++)
		{
			int min = i;
			for(int j=i+1; j<array.Count; j++)
				if(array[j].Length<array[min].Length)
					min=j;
			
			//Swap.
			string temp = array[i];
			array[i]=array[min];
			array[min]=temp;
		}
		return array;
	}

	public static int calculateSum(int[] arr)
	{
		int sum =0;

		for(int i=0;i<arr.Length;i++)
			sum += arr[i];

		return sum;
	}


	public static LevelData loadAndGetLevelData(int epi,int lvl)
	{
		// Loads GWLevelFiles/EP{epi}LVL{lvl} from Resources; the as-cast yields null if no
		// LevelData is found there.
		return Resources.Load("GWLevelFiles/EP"+epi+"LVL"+lvl, typeof(LevelData)) as LevelData;
	}

}
