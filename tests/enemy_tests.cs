using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class enemy_tests : run_test
{
    [Fact]
    public void every_id_maps_to_its_own_enemy_class()
    {
        start_run();
        enemy prefab = world.enemy_prefab().GetComponent<enemy>();
        HashSet<System.Type> classes = new HashSet<System.Type>();

        for (int id = 1; id <= 46; id++)
        {
            gameobjects.enemyclass made = prefab.object_set(id);
            Assert.True(classes.Add(made.GetType()), "id " + id + " repeats " + made.GetType().Name);
        }
        Assert.Equal(46, classes.Count);
        Assert.IsType<gameobjects.yezhu_wang>(prefab.object_set(4));
        Assert.IsType<gameobjects.wannianshuyao>(prefab.object_set(41));
    }

    [Fact]
    public void an_enemy_killed_by_the_players_arrows_pays_its_rewards_once()
    {
        start_run();
        enter("attack1");
        map_manager room = GameObject.Find("map_manager").GetComponent<map_manager>();
        int room_enemies = room.enemy_num;
        commands.spawn(3, 3, 0);
        enemy target = null;
        foreach (enemy e in Object.FindObjectsOfType<enemy>()) if (e.id == 3) target = e;
        target.GetComponent<Pathfinding.AIPath>().maxSpeed = 0;
        player_s p = player_s.instance;
        GameObject.Find("player").transform.position = new Vector3(0, 0, 0);
        foreach (enemy e in Object.FindObjectsOfType<enemy>()) if (e != target) Object.Destroy(e.gameObject);
        commands.frames(1);
        float hp = target.this_enemy.hp;

        shoot(60);
        commands.frames(30);
        Assert.True(target == null || target.this_enemy.hp < hp);

        for (int i = 0; i < 20 && target != null; i++)
        {
            shoot(60);
            commands.frames(30);
        }

        Assert.True(target == null);
        Assert.Equal(1, p.kill_ordinary_num);
        Assert.Equal(1, p.get_kill_power);
        Assert.Equal(1, arm.instance.kill_add_launcher_count_recovery_enemy_num);
        Assert.Equal(room_enemies - 1, room.enemy_num);
        commands.frames(20);
        Assert.InRange(p.money, 1, 3);
    }

    [Fact]
    public void an_enemy_hurts_the_player_it_touches_only_while_its_attack_is_on()
    {
        start_run();
        player_s p = player_s.instance;
        commands.spawn(3, 5, 0);
        enemy boar = Object.FindObjectOfType<enemy>();
        boar.this_enemy.attackspeed_time = -100;
        boar.transform.position = p.transform.position;
        commands.frames(5);
        Assert.Equal(p.this_player.maxhp, p.this_player.hp);

        boar.transform.position = new Vector3(5, 0, 0);
        boar.this_enemy.attackspeed_time = 100;
        commands.frames(200);

        Assert.True(p.this_player.hp < p.this_player.maxhp);
    }
}
