/*
 * Holds inspector data for one child object and has no behaviour of its own.
 */
using UnityEngine;

public class kids_data : MonoBehaviour {

    /// <summary>
    /// On an int, this limits the inspector slider to 0 or 1.
    /// </summary>
    [Range(0, 1)]
    public int prefabID;

    public bool is_follow_player = false;
    public bool CollideAndFollow;
}
