/*
 * Runs the GameResult scene on hands built in code and checks the money shown, the sounds logged,
 * the saved PlayerPrefs counters and the return to MyPage. Result writes both hands, colours,
 * money and who moved first into GameMaster's statics before the scene command, then polls Outcome
 * until the result image settles on WIN or LOSE. Each test makes its own Play, so the statics and
 * the PlayerPrefs file start fresh. Within one test, PlayerPrefs carry over from one result to the
 * next.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultTests
{
    /// <summary>A dug gem of that colour, kept out of the running scene.</summary>
    static Card Gem(int color)
    {
        GameObject o = new GameObject("gem");
        // An inactive object runs no Start or Update, so the gem never shows or acts in the scene
        // under test.
        o.SetActive(false);
        Card card = o.AddComponent<Card>();
        card.open_color = color;
        card.open_image_path = color.ToString();
        card.close_image_path = "99";
        return card;
    }

    /// <summary>Opens the result for these hands and waits for its WIN or LOSE; returns that and the log.</summary>
    static string Result(Play play, int playerColor, int[] player, int enemyColor, int[] enemy, int playerMoney = 1000, int enemyMoney = 1000, bool first = true)
    {
        GameMaster.player_color = playerColor;
        GameMaster.enemy_color = enemyColor;
        // Each colour number becomes its own new gem through Gem.
        GameMaster.player_result = player.Select(Gem).ToList();
        GameMaster.enemy_result = enemy.Select(Gem).ToList();
        GameMaster.player_money = playerMoney;
        GameMaster.enemy_money = enemyMoney;
        GameMaster.isFirstAction = first;
        // Everything logged while loading and while waiting is kept, so the callers can count the
        // sound lines.
        string log = play.Do("scene GameResult");
        log += play.WaitFor(() => Outcome() != null, 60);
        // The outcome comes first, so callers can check it with StartsWith.
        return Outcome() + "\n" + log;
    }

    static string Outcome()
    {
        GameObject image = GameObject.Find("Canvas/ResultImage");
        // The null check covers an image that has no sprite yet, while the result is still
        // counting.
        string sprite = image.GetComponent<Image>().sprite?.name;
        return image.activeSelf && (sprite == "WIN" || sprite == "LOSE") ? sprite : null;
    }

    [Fact]
    public void Target_gems_add_200_white_100_black_takes_200_then_MyPage_opens()
    {
        Play play = new Play();
        string log = Result(play, 1, new[] { 1, 1, 0, 2 }, 5, new[] { 5, 0 });
        Assert.StartsWith("WIN", log);
        Assert.Equal("1200M", Play.Text("PlayerMoneyText"));
        Assert.Equal("900M", Play.Text("EnemyMoneyText"));
        // The log must hold exactly three "♪ gain" lines and two "♪ penalty" lines, each on a line
        // of its own.
        Assert.Equal(3, log.Split('\n').Count(l => l == "♪ gain"));
        Assert.Equal(2, log.Split('\n').Count(l => l == "♪ penalty"));
        Assert.Contains("♪ win", log);

        // With no tap, the scene moves on to MyPage by itself within 6 seconds and resets the
        // colour choice to 0.
        play.WaitFor(() => play.Scene == "MyPage", 6);
        Assert.True(GameMaster.IsInit);
        Assert.Equal(0, SelectColor.player_color);
    }

    [Fact]
    public void Five_of_a_colour_add_2000_and_every_colour_1000_counting_only_the_players()
    {
        Play play = new Play();
        Result(play, 2, new[] { 1, 2, 3, 4, 5 }, 3, new[] { 3, 3, 3, 3, 3 });
        Assert.Equal("2200M", Play.Text("PlayerMoneyText"));
        Assert.Equal("4000M", Play.Text("EnemyMoneyText"));
        // Only the player's five colours are recorded here; the enemy's five of one colour leave
        // COMPLETE_COLOR_BONUS at 0.
        Assert.Equal(1, PlayerPrefs.GetInt("ALL_COLOR_BONUS"));
        Assert.Equal(0, PlayerPrefs.GetInt("COMPLETE_COLOR_BONUS"));

        // This second round reuses the same PlayerPrefs file, so the 1 from the first round must
        // still be there.
        play.Do("tap ResultButton");
        Result(play, 3, new[] { 3, 3, 3, 3, 3 }, 1, new[] { 1, 2, 3, 4, 5 });
        Assert.Equal("4000M", Play.Text("PlayerMoneyText"));
        Assert.Equal("2200M", Play.Text("EnemyMoneyText"));
        Assert.Equal(1, PlayerPrefs.GetInt("ALL_COLOR_BONUS"));
        Assert.Equal(1, PlayerPrefs.GetInt("COMPLETE_COLOR_BONUS"));
    }

    /// <summary>
    /// Equal money goes to more target gems, then to fewer black gems, then to the first mover; the
    /// outcome counts in WIN or LOSE and their red keys, and the final money in PRIZE, less 1000 on a loss.
    /// </summary>
    [Theory]
    [InlineData(1000, new[] { 1, 1, 0 }, 1000, new[] { 2 }, false, "WIN")]
    [InlineData(1000, new[] { 1 }, 1000, new[] { 2, 2, 0 }, true, "LOSE")]
    [InlineData(1000, new[] { 1, 0 }, 1200, new[] { 2, 0, 0 }, false, "WIN")]
    [InlineData(1200, new[] { 1, 0, 0 }, 1000, new[] { 2, 0 }, true, "LOSE")]
    [InlineData(1000, new[] { 1 }, 1000, new[] { 2 }, true, "WIN")]
    [InlineData(1000, new[] { 1 }, 1000, new[] { 2 }, false, "LOSE")]
    public void Equal_money_is_broken_by_targets_then_black_gems_then_the_first_mover_and_recorded(int playerMoney, int[] player, int enemyMoney, int[] enemy, bool first, string outcome)
    {
        Play play = new Play();
        // PRIZE starts at 500, so the expected total on a win is 500 plus the final money.
        PlayerPrefs.SetInt("PRIZE", 500);
        Assert.StartsWith(outcome, Result(play, 1, player, 2, enemy, playerMoney, enemyMoney, first));
        // Every row ends with equal money, so only the tie-break can decide the outcome.
        Assert.Equal(Play.Text("PlayerMoneyText"), Play.Text("EnemyMoneyText"));
        int money = int.Parse(Play.Text("PlayerMoneyText").TrimEnd('M'));
        bool win = outcome == "WIN";
        Assert.Equal(win ? 1 : 0, PlayerPrefs.GetInt("WIN"));
        Assert.Equal(win ? 1 : 0, PlayerPrefs.GetInt("WIN1"));
        Assert.Equal(win ? 0 : 1, PlayerPrefs.GetInt("LOSE"));
        Assert.Equal(win ? 0 : 1, PlayerPrefs.GetInt("LOSE1"));
        Assert.Equal(500 + money - (win ? 0 : 1000), PlayerPrefs.GetInt("PRIZE"));
    }
}
