/*
 * Moves this object toward target by a fixed fraction each frame and switches between cameras.
 * Start snaps it onto target. Update lerps either always or, when stateBased is set, only while
 * State is ENABLED. EnableCambyType activates one entry of CameraCollection and deactivates the
 * rest.
 */
using UnityEngine;

public class Follow : MonoBehaviour {
	public GameObject[] CameraCollection;
	public Transform target;
	public float lerpFactor = 0.1f;
	int old_val;
	int new_val;
	bool is_playing;
    public bool stateBased;
    public enum ObjecState
    {
        ENABLED, DISABLED
    }
    /// <summary>
    /// new ObjecState() is the enum's zero value, ENABLED.
    /// </summary>
    private ObjecState _State = new  ObjecState();

    public ObjecState State
    {
        get { return _State; }
        set { _State = value; }
    }

	void Start() {
		old_val = 0;
		new_val = 0;
		is_playing = false;
        this.transform.position = target.position;
	}
	void Update() {
        // The step is per frame, not time-scaled: with lerpFactor 0.1, a 10-unit gap shrinks to 9,
        // then 8.1, so speed depends on frame rate.
        if (!stateBased)
            this.transform.position = Vector3.Lerp(this.transform.position, target.position, lerpFactor);
        else
        {
            if (this._State == ObjecState.ENABLED)
                this.transform.position = Vector3.Lerp(this.transform.position, target.position, lerpFactor);
        }
	}

    public void EnableCambyType(int Type)
    {
        for (int i = 0; i < CameraCollection.Length; i++)
        {
            if (i != Type)
                CameraCollection[i].SetActive(false);
        }

        // If Type is out of range, this throws after the loop has already disabled every camera.
        CameraCollection[Type].SetActive(true);
    }

    public void DisableSnowFall(int Type, bool value)
    {
        // Looks up a child named "Heavy Snowfall" directly under the chosen camera.
        CameraCollection[Type].gameObject.transform.FindChild("Heavy Snowfall").gameObject.SetActive(value);
    }

}
