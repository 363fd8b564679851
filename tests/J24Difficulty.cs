using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J24: the hub difficulty terminal: E in its trigger cycles the difficulty, which sets a floor's enemy cap.
public class J24Difficulty
{
    [Fact]
    public void ECyclesTheDifficultyAndTheEnemyCapFollows()
    {
        Host.Reset();
        Difficulty.dif = 1;
        NextLevelCont.extraSelect = 0;
        GameObject g = Host.Make("Difficulty terminal", active: false);
        Collider trigger = g.AddComponent<Collider>();
        g.AddComponent<HubDifficultyTerminal>().prompt = Host.Make("prompt");
        Difficulty difficulty = g.AddComponent<Difficulty>();
        difficulty.difText = Host.Make<Text>("difficulty text");
        g.SetActive(true);
        Collider player = Host.Make<Collider>("Player", "Player");

        // Outside the trigger E does nothing.
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.Equal(1, Difficulty.dif);
        Assert.Equal("1", difficulty.difText.text);

        Host.Touch(trigger, player);
        Host.Frame();
        Assert.True(g.GetComponent<HubDifficultyTerminal>().prompt.activeSelf);
        int[] cycle = { 2, 3, 1, 2 };
        foreach (int dif in cycle)
        {
            Host.Press(KeyCode.E);
            Host.Frame();
            Assert.Equal(dif, Difficulty.dif);
            Assert.Equal(dif.ToString(), difficulty.difText.text);
        }

        Host.Part(trigger, player);
        Host.Frame();
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.Equal(2, Difficulty.dif);
        Assert.False(g.GetComponent<HubDifficultyTerminal>().prompt.activeSelf);

        // A floor below 10 caps its enemies at 2 + dif x level.
        RandomMaster.level = 5;
        Host.Make<RandomMaster>("Floor");
        Host.Frame();
        Assert.Equal(12, RandomMaster.enemyLimit);
        Assert.Empty(Host.Errors);
    }
}
