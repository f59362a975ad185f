using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Fact]
    public void MainMenuOpensAtStart()
    {
        Program.Start();
        Program.Run("2");
        Assert.True(Object.FindObjectOfType<MainMenu>().IsVisible);
    }
}
