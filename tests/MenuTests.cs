using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Fact]
    public void PlayLoadsLevelOne()
    {
        Game.Start();
        Game.Run("click Play");
        Assert.Equal(1, Application.loadedLevel);
    }
}
