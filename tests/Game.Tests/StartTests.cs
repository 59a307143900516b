using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1-4, 18, 19: title, loading, settings, daily reset and stamina, tips, exit.
public class StartTests : GameTest
{
    [Fact]
    public void TitleButtonGoesThroughTheLoadingBarIntoTheMenu()
    {
        Engine.LoadScene("Login");
        Run("frames 1", "click UI Root/btn", "frames 20");
        Assert.Equal("SenceLoading", Engine.CurrentScene);
        Run("frames 150");
        Assert.Equal("GUIScene", Engine.CurrentScene);
        Assert.Equal("10", Find<UILabel>("UI Root/UI_TOP/power/num").text);
        Assert.Empty(Engine.Errors);
    }
}
