using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share the engine's static scene, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FightTests
{
    [Fact]
    public void APlayerWhoTapsEveryButtonInTimeWins()
    {
        Random.InitState(1);
        FightingGameMaster master = Example.Fight(0.1f);
        Assert.Equal(InterfaceMode.Win, UserInterface.Instance.Mode);
        Assert.Equal("win", Host.Sounds.Last());
        Assert.True(master.F2Camera.activeSelf && master.F2Camera.transform.GetChild(0).gameObject.activeSelf);
        Assert.Null(Camera.main);
    }
}
