using gameobjects;
using UnityEngine;

/// <summary>A started run: the host's scenes, the choice scene 1 leaves in datatransf_script, then the pre-run room (scene 5) until the map's first room is loaded.</summary>
public abstract class run_test : game_test
{
    protected void start_run(int id = 1, arm_types weapon = arm_types.bow, int seed = 1)
    {
        world.start();
        Random.InitState(seed);
        commands.frames(2);
        datatransf_script.instance.id = id;
        datatransf_script.instance.first_arm = weapon;
        datatransf_script.instance.game_mode = game_modes.ordinary;
        Engine.load_scene_now(5);
        commands.frames(200);
    }

    /// <summary>What player_coll does at a door, for the room of the map whose name holds the text.</summary>
    protected void enter(string room)
    {
        foreach (rooms r in select_map.instance.map_rooms)
        {
            if (!r.name.Contains(room)) continue;
            player_s.instance.now_position = r.position;
            UnityEngine.SceneManagement.SceneManager.LoadScene(r.name);
            commands.frames(2);
            return;
        }
    }

    /// <summary>A held press of the attack button with the mouse (Windows, auto aim), then its release.</summary>
    protected void shoot(int hold_frames)
    {
        Input.set_mouse(960, 540, true);
        commands.click("player/attack_button", "OnPointerDown", null);
        commands.frames(hold_frames);
        Input.set_mouse(960, 540, false);
        commands.click("player/attack_button", "OnPointerUp", null);
    }
}
