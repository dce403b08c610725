/*
 * Checks the room map that a seeded run builds and how play moves between its rooms. Each test
 * starts a run with the inherited start_run, then moves the player by held input, by teleporting
 * or through enter. Results are read from the select_map, player_s and map_manager singletons and
 * from the active scene. The first test floods the grid from the start room to prove every room
 * can be reached. The others check that doors hold while enemies live, that the boss room's iron
 * door appears on the boss's death, that a cleared room stays empty, and that leaving the spider
 * event room undoes no weather.
 */
using System.Collections.Generic;
using gameobjects;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class map_tests : run_test
{
    [Fact]
    public void a_stage_map_joins_every_room_to_the_start_and_has_one_boss()
    {
        // Seed 7 fixes the layout, so the cells (1,0) and (2,0) used below name rooms that exist
        // next to the start.
        start_run(seed: 7);
        List<rooms> map = select_map.instance.map_rooms;

        // The first entry of map_rooms is the start room: it sits at the origin and is the scene
        // the run opened in.
        Assert.Equal(new Vector2Int(0, 0), map[0].position);
        Assert.Equal(SceneManager.GetActiveScene().name, map[0].name);
        Assert.Single(map, r => r.name.Contains("boss"));
        // This is a breadth-first fill over the four grid neighbours. reached.Add returns false
        // for a cell already seen, so each room is queued once and the loop ends when the queue
        // drains.
        HashSet<Vector2Int> reached = new HashSet<Vector2Int> { map[0].position };
        Queue<Vector2Int> next = new Queue<Vector2Int>(reached);
        while (next.Count > 0)
        {
            Vector2Int at = next.Dequeue();
            foreach (Vector2Int step in new[] { Vector2Int.zero + new Vector2Int(1, 0), new Vector2Int(-1, 0), new Vector2Int(0, 1), new Vector2Int(0, -1) })
                if (rooms.exist_room(map, at + step) && reached.Add(at + step)) next.Enqueue(at + step);
        }
        // Equal counts mean no room is cut off. A separate island of rooms would leave reached
        // smaller than the map.
        Assert.Equal(map.Count, reached.Count);
        foreach (rooms r in map)
        {
            enter(r.name);
            Assert.Equal(r.name, SceneManager.GetActiveScene().name);
        }
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void doors_stay_shut_until_the_room_is_cleared_then_lead_to_the_neighbour()
    {
        start_run(seed: 7);
        // Holding right for 80 frames walks the player through the start room's east door into
        // (1,0). The 30 idle frames let the scene change settle.
        Input.set_axes(1, 0);
        commands.frames(80);
        Input.set_axes(0, 0);
        commands.frames(30);
        rooms first = rooms.find_room(select_map.instance.map_rooms, new Vector2Int(1, 0));
        Assert.Equal(first.name, SceneManager.GetActiveScene().name);
        // The map UI is captured here so the last assertion can show that it changed once (2,0)
        // was entered.
        string map_before = commands.show("player/Canvas/ui__map");

        // Walking right again while enemies live must leave the scene unchanged, because the door
        // stays shut.
        Input.set_axes(1, 0);
        commands.frames(80);
        Assert.Equal(first.name, SceneManager.GetActiveScene().name);

        // Zero hp is enough for the game's own death handling. The five frames let it clear the
        // room's enemy flag.
        foreach (enemy e in Object.FindObjectsOfType<enemy>()) e.this_enemy.hp = 0;
        commands.frames(5);
        Assert.False(rooms.room_haveenemy(select_map.instance.map_rooms, new Vector2Int(1, 0)));
        // The player is put back at the room's centre while right is still held, so the walk to
        // the east door starts over.
        GameObject.Find("player").transform.position = new Vector3(0, 0, 0);
        commands.frames(90);
        Input.set_axes(0, 0);
        commands.frames(30);

        Assert.Equal(rooms.find_room(select_map.instance.map_rooms, new Vector2Int(2, 0)).name, SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector2Int(2, 0), player_s.instance.now_position);
        Assert.NotEqual(map_before, commands.show("player/Canvas/ui__map"));
    }

    [Fact]
    public void the_boss_room_shows_its_iron_door_when_the_boss_dies()
    {
        start_run(seed: 7);
        enter("boss");
        GameObject iron_door = GameObject.Find("map_manager").GetComponent<map_manager>().iron_door;
        Assert.False(iron_door.activeSelf);

        foreach (enemy e in Object.FindObjectsOfType<enemy>()) e.this_enemy.hp = 0;
        commands.frames(5);

        Assert.True(iron_door.activeSelf);
    }

    [Fact]
    public void a_cleared_room_is_empty_when_entered_again()
    {
        start_run(seed: 7);
        enter("attack1");
        foreach (enemy e in Object.FindObjectsOfType<enemy>()) e.this_enemy.hp = 0;
        commands.frames(5);
        // The kill count after the first clear is the baseline. Entering the room again must
        // neither respawn enemies nor add kills.
        int kills = player_s.instance.kill_ordinary_num;

        enter("attack2");
        enter("attack1");
        commands.frames(5);

        Assert.Empty(Object.FindObjectsOfType<enemy>());
        Assert.Equal(0, GameObject.Find("map_manager").GetComponent<map_manager>().enemy_num);
        Assert.Equal(kills, player_s.instance.kill_ordinary_num);
    }

    [Fact]
    public void leaving_the_spider_event_room_undoes_no_weather_it_never_applied()
    {
        start_run(seed: 3);
        Assert.Equal("event_spider", select_map.instance.now_event);
        // A dust storm with weather_num 2 is set by hand, so that any extra undo on leaving the
        // event room would show in movespeed or in the count.
        select_map.instance.now_weather = weather.dust_storm;
        select_map.instance.weather_num = 2;
        float speed = player_s.instance.this_zengyi.movespeed;
        enter("event_spider");
        // Picks the vertical direction back toward row zero: up when the room lies below it, down
        // otherwise.
        Input.set_axes(0, player_s.instance.now_position.y < 0 ? 1 : -1);
        commands.frames(80);
        Input.set_axes(0, 0);
        commands.frames(30);

        Assert.StartsWith("attack", SceneManager.GetActiveScene().name);
        // the corridor room's dust storm is the only change: speed down by a tenth
        Assert.Equal(speed - 0.1f, player_s.instance.this_zengyi.movespeed, 3);
        Assert.Equal(1, select_map.instance.weather_num);
    }
}
