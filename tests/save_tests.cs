/*
 * Checks that global_data and achievement_data persist through binary files under
 * data_dir/game_data: saved fields read back unchanged, a load with no file gives defaults and
 * writes the file, and the achievement list holds one entry per id.
 */
using System.IO;
using gameobjects;
using Xunit;

public class save_tests : game_test
{
    [Fact]
    public void global_data_round_trips_through_the_save_file()
    {
        global_data data = new global_data { is_new_player = false, player_name = "阿青", old_code = "host-1" };
        global_data.save_global_data(data);

        global_data loaded = global_data.load_global_data();

        Assert.False(loaded.is_new_player);
        Assert.Equal("阿青", loaded.player_name);
        Assert.Equal("host-1", loaded.old_code);
    }

    [Fact]
    public void a_missing_file_yields_the_defaults_and_writes_them()
    {
        // No save comes before this load in this test, so it takes the missing-file path.
        global_data loaded = global_data.load_global_data();

        Assert.True(loaded.is_new_player);
        Assert.Null(loaded.player_name);
        Assert.True(File.Exists(Path.Combine(data_dir, "game_data", "global_data.bin")));
    }

    [Fact]
    public void achievement_list_is_created_with_an_entry_per_id()
    {
        var list = achievement_data.load_achievement();

        // The count is achievement_num + 1 and list[6] has id 6, so an entry's index equals its
        // id.
        Assert.Equal(achievements.achievement_num + 1, list.Count);
        Assert.Equal(6, list[6].id);
        Assert.Equal(60, list[6].max_progress);
        Assert.True(File.Exists(Path.Combine(data_dir, "game_data", "achievement_data.bin")));
        // This second load reads the file the first one wrote.
        Assert.Equal(60, achievement_data.load_achievement()[6].max_progress);
    }
}
