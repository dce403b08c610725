using UnityEngine;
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
        Assert.True(GameObject.Find("black_canvas").activeSelf);
        Assert.NotEqual("", gameobjects.global_data.load_global_data().old_code);
    }
}
