/*
 * Checks enemies in a started run by stepping frames and reading their state back. Most tests
 * follow the same order: start_run from the run_test base, clear the room's enemies, spawn one by
 * id with commands.spawn, then pin it in place by zeroing its AIPath maxSpeed or by setting its
 * attackspeed_time or skillcd_time so an attack or skill comes due on the next frames. Results are
 * read from the enemy's this_enemy fields, the player's hp and kill counters, and Engine.errors,
 * which the tests expect to stay empty or to hold no entry naming the enemy's class.
 */
using System.Collections.Generic;
using System.Linq;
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

        // Ids 1 to 46 inclusive. HashSet.Add returns false for a type it already holds, so the
        // message names the first id whose class repeats an earlier one.
        for (int id = 1; id <= 46; id++)
        {
            gameobjects.enemyclass made = prefab.object_set(id);
            Assert.True(classes.Add(made.GetType()), "id " + id + " repeats " + made.GetType().Name);
        }
        Assert.Equal(46, classes.Count);
        // Two spot checks against concrete classes, so a mapping that is shifted but still unique
        // also fails.
        Assert.IsType<gameobjects.yezhu_wang>(prefab.object_set(4));
        Assert.IsType<gameobjects.wannianshuyao>(prefab.object_set(41));
    }

    [Fact]
    public void an_enemy_killed_by_the_players_arrows_pays_its_rewards_once()
    {
        start_run();
        enter("attack1");
        map_manager room = GameObject.Find("map_manager").GetComponent<map_manager>();
        // Read before the extra spawn. The last checks expect exactly one fewer after the arrow
        // kill, even though the other enemies were removed with Destroy.
        int room_enemies = room.enemy_num;
        commands.spawn(3, 3, 0);
        enemy target = null;
        // Every enemy with id 3 overwrites target, so if the room already holds some, the last one
        // found is the one used.
        foreach (enemy e in Object.FindObjectsOfType<enemy>()) if (e.id == 3) target = e;
        // Held still so that arrows shot from the origin keep reaching it.
        target.GetComponent<Pathfinding.AIPath>().maxSpeed = 0;
        player_s p = player_s.instance;
        GameObject.Find("player").transform.position = new Vector3(0, 0, 0);
        // With every other enemy gone, the kill counters checked below can only come from target.
        foreach (enemy e in Object.FindObjectsOfType<enemy>()) if (e != target) Object.Destroy(e.gameObject);
        // Destroy takes effect at the end of the frame, so this step is needed before hp is read
        // or any enemy is searched for again.
        commands.frames(1);
        float hp = target.this_enemy.hp;

        shoot(60);
        commands.frames(30);
        // target == null covers a kill on the first volley, since a destroyed object compares
        // equal to null.
        Assert.True(target == null || target.this_enemy.hp < hp);

        // Up to 20 more volleys of shoot(60), each followed by 30 frames, stopping as soon as the
        // enemy is destroyed.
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
        // Twenty more frames pass before money is read; the kill is expected to have paid 1 to 3.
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
        // A far negative timer keeps the attack from coming due, so five frames of overlap leave
        // the player at full hp.
        boar.this_enemy.attackspeed_time = -100;
        boar.transform.position = p.transform.position;
        commands.frames(5);
        Assert.Equal(p.this_player.maxhp, p.this_player.hp);

        // Moved 5 away with its attack timer far ahead and its speed not zeroed, so any hurt in
        // the next 200 frames comes after it walks back into the player.
        boar.transform.position = new Vector3(5, 0, 0);
        boar.this_enemy.attackspeed_time = 100;
        commands.frames(200);

        Assert.True(p.this_player.hp < p.this_player.maxhp);
    }

    /// <summary>The room's enemies gone, then one enemy of the id made live at the spot as a spawner does.</summary>
    static enemy alone(int id, float x, float y)
    {
        // Destroyed enemies stay findable until the frame ends, so the frame below keeps
        // FindObjectOfType from returning one of them.
        foreach (enemy e in Object.FindObjectsOfType<enemy>()) Object.Destroy(e.gameObject);
        commands.frames(1);
        commands.spawn(id, x, y);
        return Object.FindObjectOfType<enemy>();
    }

    [Fact]
    public void the_wolf_kings_call_buffs_the_wolves_it_has_just_summoned()
    {
        start_run();
        enter("boss");
        enemy king = alone(12, 0, 3);
        // Setting skillcd_time equal to skillcd makes the skill due at once; two frames are enough
        // for the summons to appear.
        king.this_enemy.skillcd_time = king.this_enemy.skillcd;
        commands.frames(2);

        List<enemy> wolves = new List<enemy>();
        foreach (enemy e in Object.FindObjectsOfType<enemy>()) if (e.id == 11) wolves.Add(e);
        // Exactly two id-11 enemies are expected, which also rules out id-11 enemies left over
        // from the room.
        Assert.Equal(2, wolves.Count);
        foreach (enemy wolf in wolves) Assert.True(gameobjects.buff.exist_buff(wolf.this_enemy.buff_list, gameobjects.buff_type.wild_call));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void the_hunter_shoots_the_player_and_dies_to_arrows()
    {
        start_run();
        player_s p = player_s.instance;
        enemy hunter = alone(7, 5, 0);
        hunter.GetComponent<Pathfinding.AIPath>().maxSpeed = 0;
        // Three hundred frames of a standing hunter at 5 away give it time to hit the player at
        // least once.
        commands.frames(300);
        Assert.True(p.this_player.hp < p.this_player.maxhp);

        // Up to ten volleys, each followed by 30 frames, stopping once the hunter is destroyed.
        for (int i = 0; i < 10 && hunter != null; i++)
        {
            shoot(60);
            commands.frames(30);
        }

        Assert.True(hunter == null);
        Assert.Equal(1, p.kill_ordinary_num);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void a_dormant_zombie_wakes_when_the_player_comes_near_and_then_can_be_hurt()
    {
        start_run();
        // Spawned 100 away so it stays dormant; at 5 away it is expected to wake within two
        // frames.
        enemy zombie = alone(27, 100, 0);
        gameobjects.putongjiangshi dormant = (gameobjects.putongjiangshi)zombie.this_enemy;
        zombie.GetComponent<Pathfinding.AIPath>().maxSpeed = 0;
        commands.frames(5);
        Assert.False(dormant.is_active);

        zombie.transform.position = new Vector3(5, 0, 0);
        commands.frames(2);

        Assert.True(dormant.is_active);
        Assert.True(zombie.this_enemy.creature_gameobject.GetComponent<Animator>().GetBool("start"));
        Assert.False(zombie.this_enemy.invincible);

        // its poison skill holds it in place until the pool is down
        zombie.transform.position = new Vector3(3, 0, 0);
        // The skill is made due at 3 away. While it holds, the pathfinding target is null, and the
        // target must be back within 40 frames.
        zombie.this_enemy.skillcd_time = zombie.this_enemy.skillcd;
        commands.frames(5);
        Assert.True(zombie.this_enemy.creature_gameobject.GetComponent<Animator>().GetBool("poison_attack"));
        Assert.Null(zombie.this_pathfinding.target);
        commands.frames(40);
        Assert.NotNull(zombie.this_pathfinding.target);

        // a player who dies during the skill leaves it no error
        zombie.this_enemy.skillcd_time = zombie.this_enemy.skillcd;
        commands.frames(5);
        // The player is killed five frames into a second use of the skill; only errors whose stack
        // names putongjiangshi fail the test.
        gameobjects.launcherclass.all_pain(GameObject.Find("player"), 9999, gameobjects.elements.physical);
        commands.frames(40);
        Assert.DoesNotContain(Engine.errors, x => x.StackTrace.Contains("putongjiangshi"));
    }

    [Fact]
    public void a_woken_tree_demons_strike_hurts_the_player_under_it()
    {
        start_run();
        player_s p = player_s.instance;
        enemy demon = alone(16, 0, 3);
        ((gameobjects.shuyao)demon.this_enemy).able = true;
        // The skill timer is set directly and able is forced true, so the strike can land within
        // 300 frames while the player stays put.
        demon.this_enemy.skillcd_time = -1000;
        commands.frames(300);

        Assert.True(p.this_player.hp < p.this_player.maxhp);

        // once the player is dead it stands on without error, and a bat's shot on its way is not fired
        commands.spawn(23, 6, 0);
        enemy bat = Object.FindObjectsOfType<enemy>().First(e => e.id == 23);
        // Timer set to its full attackspeed so the bat's shot starts. The player dies two frames
        // later, before the shot is fired.
        bat.this_enemy.attackspeed_time = bat.this_enemy.attackspeed;
        commands.frames(2);
        gameobjects.launcherclass.all_pain(GameObject.Find("player"), 9999, gameobjects.elements.physical);
        commands.frames(30);
        // A dead player's object is gone, so both the demon and the bat keep running with no
        // player to find.
        Assert.Null(GameObject.Find("player"));
        Assert.DoesNotContain(Engine.errors, x => x.StackTrace.Contains("shuyao") || x.StackTrace.Contains("lvyifuyao"));
    }

    [Fact]
    public void the_thorn_messenger_stands_still_through_its_teleport_skill()
    {
        start_run();
        enemy boss = alone(15, 0, 8);
        // Eighty frames pass first; by then the boss must no longer be invincible.
        commands.frames(80);
        Assert.False(boss.this_enemy.invincible);
        boss.this_enemy.skillcd_time = boss.this_enemy.skillcd;
        commands.frames(2);
        Vector3 at = boss.transform.position;
        commands.frames(100);
        // Compares exact positions sampled two frames into the skill and 100 frames later, so any
        // drift fails.
        Assert.Equal(at, boss.transform.position);
    }

    [Fact]
    public void a_snow_totems_lasers_go_with_it()
    {
        start_run();
        enemy totem = alone(37, 4, 4);
        commands.frames(10);
        // Counts only lasers that are switched on and whose object is active in the hierarchy.
        // Four are expected after 10 frames and none 5 frames after hp reaches 0.
        int lasers() => Object.FindObjectsOfType<object_perfab>().Count(o => o.laser_is_on && o.gameObject.activeInHierarchy);
        Assert.Equal(4, lasers());

        totem.this_enemy.hp = 0;
        commands.frames(5);

        Assert.Equal(0, lasers());
    }
}
