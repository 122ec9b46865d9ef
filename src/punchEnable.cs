/*
 * Two seconds after start, shows the punch and kick buttons if the selected level is in
 * PunchLevels; otherwise their state is left as it is.
 */
using UnityEngine;

public class punchEnable : MonoBehaviour 
{
	public GameObject punchButton;
	public GameObject kickbutton;

    public int[] PunchLevels;
	void Start () 
	{
	
		Invoke ("EnableStrangle", 2);
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void EnableStrangle()
	{
        for (int i = 0; i < PunchLevels.Length; i++)
            if (Constants.Selected_Level == PunchLevels[i])
            {
                punchButton.SetActive(true);
                kickbutton.SetActive(true);
            }
	}
}
