using UnityEngine;

public class disableGiftCollider : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so the object is removed on the first frame the gift flag is true.
        if (Constants.gotGift)
        {
            Destroy(this.gameObject);
        }
    }
}
