/*
 * Spawns the follower pet chosen in datatransf_script as a child of this object, which is kept
 * across scene loads, and keeps the pet trailing the player. Awake instantiates follower_pets[id];
 * an id of 0 means no pet and destroys this object. Start picks the offset and finds the
 * Player-tagged object. Each FixedUpdate eases toward a point beside the object named player, sets
 * the pet's wait flag when it is close, and flips the pet to face that object.
 */
using UnityEngine;
using gameobjects;
using UnityEngine.UI;

public class fllower_pet_script : MonoBehaviour
{
    public GameObject[] follower_pets; 
    /// <summary>
    /// Found by name and used for every position; player, found by tag in Start, is used only for
    /// its x scale and as the null check.
    /// </summary>
    private GameObject player_s_object;
    private GameObject player;
    private Vector3 follower_pet_position_off;
    private float x;

    private void Awake()
    {
        player_s_object = GameObject.Find("player");
        // Survives scene loads, but this class looks up the two player references only once, in
        // Awake and Start.
        DontDestroyOnLoad(this.gameObject);
        if(datatransf_script.instance.follower_pet_id != 0)
        {
            Instantiate(follower_pets[datatransf_script.instance.follower_pet_id],this.transform.position,Quaternion.identity,this.transform);
            // Stored so that flipping mirrors the pet prefab's own x scale magnitude.
            x = transform.GetChild(0).transform.localScale.x;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        int pet_id = datatransf_script.instance.follower_pet_id;
        // Pets 2, 3 and 5 sit one unit above the player and all others one unit below; every pet
        // sits two units to the side.
        if((pet_id == 2 || pet_id == 3 || pet_id == 5) == true)
        {
            follower_pet_position_off = new Vector3(2,1,0);
        }
        else
        {
            follower_pet_position_off = new Vector3(2,-1,0);
        }
    }

    private void FixedUpdate()
    {
        if (player != null)
        {
            position_off();
            animation_rotate();
        }
    }

    private void position_off()
    {

        // A positive player x scale puts the pet on the -x side. Example: player at (10,0) with
        // offset (2,1) gives a target of (8,1); a negative scale gives (12,1).
        if(player.transform.localScale.x > 0)
        {
            //位置跟随玩家
            this.transform.position = Vector2.Lerp(this.transform.position,player_s_object.transform.position  + new Vector3(-follower_pet_position_off.x,follower_pet_position_off.y,follower_pet_position_off.z) ,0.1f);
            if(Vector2.Distance(this.transform.position ,player_s_object.transform.position  + new Vector3(-follower_pet_position_off.x,follower_pet_position_off.y,follower_pet_position_off.z)) < 0.1f)
            {
                this.transform.GetChild(0).GetComponent<Animator>().SetBool("wait",true);
            }
            else
            {
                this.transform.GetChild(0).GetComponent<Animator>().SetBool("wait",false);
            }
        }
        else
        {   
            //位置跟随玩家
            this.transform.position = Vector2.Lerp(this.transform.position,player_s_object.transform.position  + new Vector3(follower_pet_position_off.x,follower_pet_position_off.y,follower_pet_position_off.z) ,0.1f);
            if(Vector2.Distance(this.transform.position  ,player_s_object.transform.position  + new Vector3(follower_pet_position_off.x,follower_pet_position_off.y,follower_pet_position_off.z)) < 0.1f)
            {
                this.transform.GetChild(0).GetComponent<Animator>().SetBool("wait",true);
            }
            else
            {
                this.transform.GetChild(0).GetComponent<Animator>().SetBool("wait",false);
            }
        }
    }

    private void animation_rotate()
    {
        if(player_s_object.transform.position.x > this.transform.position.x)
        {
            // The y and z scale are forced to 1, whatever the pet prefab used.
            transform.GetChild(0).transform.localScale = new Vector3(x,1,1);
        }
        else
        {
            transform.GetChild(0).transform.localScale = new Vector3(-x,1,1);            
        }
    }
}
