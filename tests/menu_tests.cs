/*
 * Drives the main menu after a fresh world.start(). Clicks and typing go through commands.run
 * paths into the menu's Canvas. Results are read from the saved global_data, from the
 * datatransf_script singleton that carries the chosen character, weapon and mode, and from the
 * active scene. Without a global save the menu asks for a name and sends the player to the
 * tutorial. Tests for a returning player first write a save with is_new_player false, so that the
 * start button leads to character select.
 */
using System.IO;
using gameobjects;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class menu_tests : game_test
{
    [Fact]
    public void the_menu_starts_behind_the_anti_addiction_gate()
    {
        world.start();
        commands.frames(10);

        Assert.Empty(Engine.errors);
        Assert.NotNull(GameObject.Find("Canvas"));
        // The black_canvas overlay is already active a few frames after start, before any input
        // reaches the menu.
        Assert.True(GameObject.Find("black_canvas").activeSelf);
        Assert.NotEqual("", global_data.load_global_data().old_code);
    }

    [Fact]
    public void load_passes_no_gate_it_opens_only_the_scenes_no_script_loads()
    {
        world.start();
        commands.frames(5);

        // The load command refuses index 2. Its reply starts with the given text and the scene
        // stays at index 0.
        Assert.StartsWith("load opens only", commands.run("load 2"));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void a_first_player_names_himself_and_the_dialogue_uses_the_name()
    {
        world.start();
        commands.frames(5);
        Assert.True(commands.find("Canvas/自定义名称").activeSelf);

        // The name is typed into the input box and confirmed. It is then written to the global
        // save and the naming dialog closes.
        commands.run("type Canvas/自定义名称/输入名字框 阿青");
        commands.run("click Canvas/自定义名称/确定");

        Assert.Empty(Engine.errors);
        Assert.False(commands.find("Canvas/自定义名称").activeSelf);
        Assert.Equal("阿青", global_data.load_global_data().player_name);
        var lines = new System.Collections.Generic.List<string>();
        // The plot parser replaces the word player in a dialogue line with the saved name, as this
        // example line shows.
        polt_class.dispose_polt_textasset_data(lines, new TextAsset("player，都日上三竿了"));
        Assert.Equal("阿青，都日上三竿了", lines[0]);
    }

    [Fact]
    public void a_new_player_enters_the_tutorial_with_the_bow()
    {
        world.start();
        commands.frames(5);

        commands.run("click Canvas/开始游戏");
        commands.frames(2);

        // A first player is given character id 1 with the bow in first_player mode, and the
        // tutorial's first scene loads.
        Assert.Equal(1, datatransf_script.instance.id);
        Assert.Equal(arm_types.bow, datatransf_script.instance.first_arm);
        Assert.Equal(game_modes.first_player, datatransf_script.instance.game_mode);
        Assert.Equal("first_player_caoyuan", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void a_returning_player_enters_the_character_select()
    {
        // Saving is_new_player false before start sends the start button down the returning path
        // to scene 1 in ordinary mode.
        global_data.save_global_data(new global_data { is_new_player = false, player_name = "阿青" });
        world.start();
        commands.frames(5);

        commands.run("click Canvas/开始游戏");
        commands.frames(2);

        Assert.Empty(Engine.errors);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(game_modes.ordinary, datatransf_script.instance.game_mode);
    }

    [Fact]
    public void delete_save_empties_the_save_folder_and_the_defaults_come_back()
    {
        global_data.save_global_data(new global_data { is_new_player = false, player_name = "阿青" });
        world.start();
        commands.frames(5);

        commands.run("click Canvas/删除存档");
        Assert.True(commands.find("Canvas/删除存档弹窗").activeSelf);
        commands.run("click Canvas/删除存档弹窗/确定");

        Assert.Empty(Engine.errors);
        // The save folder itself remains and only its entries are removed. Reading the global save
        // afterwards gives the new-player defaults with no name.
        Assert.True(Directory.Exists(data_dir));
        Assert.Empty(Directory.GetFileSystemEntries(data_dir));
        Assert.False(commands.find("Canvas/删除存档弹窗").activeSelf);
        Assert.True(global_data.load_global_data().is_new_player);
        Assert.Null(global_data.load_global_data().player_name);
    }

    [Fact]
    public void the_chosen_character_weapon_and_pet_reach_the_hub()
    {
        global_data.save_global_data(new global_data { is_new_player = false, player_name = "阿青" });
        world.start();
        commands.frames(5);
        commands.run("click Canvas/开始游戏");
        commands.frames(2);

        // Each click picks one option on the select screen. 焚谷 with 武器2 gives id 4 with the axe,
        // and 小猪 gives pet id 1, as asserted below.
        commands.run("click Canvas/焚谷");
        commands.run("click Canvas/武器2");
        commands.run("click Canvas/伙伴与皮肤");
        commands.run("click Canvas/伙伴与皮肤面板/伙伴/小猪");
        Assert.Empty(Engine.errors);
        // Confirming stores the choices in datatransf_script, and the Home scene is active one
        // frame later.
        commands.run("click Canvas/确定");
        commands.frames(1);

        Assert.Equal(4, datatransf_script.instance.id);
        Assert.Equal(arm_types.axe, datatransf_script.instance.first_arm);
        Assert.Equal(1, datatransf_script.instance.follower_pet_id);
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
    }
}
