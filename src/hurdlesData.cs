using UnityEngine;

/// <summary>
/// Inspector-set tuning values for one hurdle. The class holds data only and reads none of them
/// itself.
/// </summary>
public class hurdlesData : MonoBehaviour {

    /// <summary>
    /// Selectable only from 0 to 9 in the inspector.
    /// </summary>
    [Range(0, 9)]
    public int prefabID;//from physics prefab of asmw

    //trun and around_x
    public bool is_anti_clock_wise; //used for doors,turn_around and rotating platform
    public bool is_around_x_axis; //used for turn around
    public float floating_speed = 10; //all float type
    public bool is_floating_tile;//float 
    public float Float_range;//jump speed_scroller
    public bool is_misc;//redudent item


    public float Damage_cost;
    public float Twean_value_up;
    public float Twean_value_down;

    //spikes
    public float spike_up_time;
    public float spike_down_time;

    public float spikes_ball_angle;
    public float spikes_ball_speed;



    //fire
    public float fire_emmission_rate = 2;//transparency
    public float tile_drop_time;

    public float tile_destroy_time;//fire and water tile time
    public float flame_in_time;
    public float flame_out_time;
    public float flame_range;
    public float Tile_movement;
}
