using UnityEngine;

public class point_arrow : MonoBehaviour
{
    public bool isforall;
    // Use this for initialization
    void Start()
    {

        // The arrow bobs on level 2 or when isforall is set, and is hidden on every other level.
        if (Constants.Selected_Level == 2 || isforall)
            LeanTween.moveLocalY(this.gameObject, 1f, 0.75f).setLoopPingPong();
        else
            this.gameObject.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
