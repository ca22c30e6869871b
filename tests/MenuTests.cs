/*
 * Walks the menu scenes through the Play harness and checks scene changes, shown objects and texts
 * against keys in PlayerPrefs. Top's StartButton branches on FirstExec. The intro collects a name
 * and saves it. Rule steps through titled sections with a sound each. PlayImage moves a finger
 * image through its sections. MyPage shows the saved records and cycles six colours with their own
 * record and money. A second Play given play.Prefs checks that the saved keys reach the next run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void Start_goes_to_the_intro_on_a_first_launch_and_to_MyPage_once_FirstExec_is_set()
    {
        Play play = new Play();
        play.Do("tap StartButton");
        Assert.Equal("Tutorial", play.Scene);

        play.Do("scene Top");
        // FirstExec is set in the running program, before the tap, so Top reads it at that tap.
        PlayerPrefs.SetInt("FirstExec", 1);
        play.Do("tap StartButton");
        Assert.Equal("MyPage", play.Scene);
    }

    [Fact]
    public void Intro_asks_for_a_name_after_three_taps_ignores_an_empty_one_and_saves_a_name_for_the_next_start()
    {
        Play play = new Play();
        play.Do("tap TutorialButton");
        play.Do("tap MessageText");
        play.Do("tap MessageText");
        Assert.False(Play.Shown("InputField"));
        // The name prompt and its input field appear on the third tap; a further tap leaves the
        // prompt as it is until a name comes in.
        play.Do("tap MessageText");
        Assert.True(Play.Shown("InputField"));
        Assert.Equal("君の名は？", Play.Text("MessageText"));
        play.Do("tap MessageText");
        Assert.Equal("君の名は？", Play.Text("MessageText"));

        // An empty name is ignored: the scene stays and USER_NAME is never saved.
        play.Do("type");
        Assert.Equal("Tutorial", play.Scene);
        Assert.False(PlayerPrefs.HasKey("USER_NAME"));

        play.Do("type Taro");
        Assert.Equal("Rule", play.Scene);

        // Opened again from Top in the same run, the intro starts over.
        play.Do("scene Top");
        play.Do("tap TutorialButton");
        Assert.Equal("Tutorial", play.Scene);
        Assert.StartsWith("はじめまして", Play.Text("MessageText"));

        // A run built on the first run's prefs sees USER_NAME and FirstExec 1 saved by the naming,
        // so Start now leads to MyPage.
        Play next = new Play(play.Prefs);
        Assert.Equal("Taro", PlayerPrefs.GetString("USER_NAME"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstExec"));
        next.Do("tap StartButton");
        Assert.Equal("MyPage", next.Scene);
    }

    [Fact]
    public void Rules_show_each_section_title_and_end_on_MyPage_once_FirstExec_is_set_else_on_the_game_tutorial()
    {
        Play play = new Play();
        PlayerPrefs.SetInt("FirstExec", 1);
        play.Do("scene Rule");
        List<string> titles = new List<string>();
        string sounds = "";
        // The 100-tap cap ends the loop if the scene never leaves Rule; titles are kept in order
        // of first appearance.
        for (int i = 0; i < 100 && play.Scene == "Rule"; i++)
        {
            if (!titles.Contains(Play.Text("TitleText")))
            {
                titles.Add(Play.Text("TitleText"));
            }
            sounds += play.Do("tap MessageText");
        }
        // Each title is cut to its number and dot, so 8.ゲーム終了条件 becomes 8.; the empty title that
        // follows the eighth section stays empty.
        Assert.Equal(new[] { "1.", "2.", "3.", "4.", "5.", "6.", "7.", "8.", "" }, titles.Select(t => t.Split('.')[0] + (t == "" ? "" : ".")));
        Assert.Equal("8.ゲーム終了条件", titles[7]);
        // Over the whole walk, each of the four sounds plays exactly once, in this order.
        Assert.Equal("♪ dig ♪ appraisal ♪ burial ♪ levelling", string.Join(" ", sounds.Split('\n').Where(l => l.StartsWith("♪"))));
        Assert.Equal("MyPage", play.Scene);

        play = new Play();
        play.Do("scene Rule");
        // Without FirstExec, 38 taps take Rule to GameTutorial instead of MyPage.
        for (int i = 0; i < 38; i++)
        {
            play.Do("tap MessageText");
        }
        Assert.Equal("GameTutorial", play.Scene);
    }

    [Fact]
    public void PlayImage_runs_through_every_section_to_MyPage()
    {
        Play play = new Play();
        play.Do("scene PlayImage");
        Assert.False(Play.Shown("FingerImage"));
        // The finger comes to its point in a second, then the drag gesture from there goes round.
        play.Do("tap MessageText");
        Transform finger = GameObject.Find("FingerImage").transform;
        play.Do("wait 1");
        // One second after the first tap, the finger stands at local (210, 160, 0).
        Assert.Equal("(210.00, 160.00, 0.00)", finger.localPosition.ToString());
        play.Do("tap MessageText");
        play.Do("wait 0.8");
        // After 0.8 seconds x has swept below 0, and 0.3 seconds later it is back between 100 and
        // 209, short of its 210 start.
        Assert.InRange(finger.localPosition.x, -100f, 0f);
        play.Do("wait 0.3");
        Assert.InRange(finger.localPosition.x, 100f, 209f);
        // The first two taps and these 22 make 24 taps, all inside PlayImage; the 25th tap leaves
        // for MyPage.
        for (int i = 2; i < 24; i++)
        {
            play.Do("tap MessageText");
            Assert.Equal("PlayImage", play.Scene);
        }
        Assert.Equal("あとは実際に\n遊んでみてね♪\n", Play.Text("MessageText"));
        play.Do("tap MessageText");
        Assert.Equal("MyPage", play.Scene);
    }

    [Fact]
    public void MyPage_shows_the_records_from_PlayerPrefs_and_cycles_the_six_colours()
    {
        Play play = new Play();
        PlayerPrefs.SetString("USER_NAME", "Taro");
        PlayerPrefs.SetInt("WIN", 8);
        PlayerPrefs.SetInt("LOSE", 3);
        PlayerPrefs.SetInt("WIN1", 2);
        PlayerPrefs.SetInt("LOSE1", 1);
        PlayerPrefs.SetInt("PRIZE", 150000);
        PlayerPrefs.SetInt("ALL_COLOR_BONUS", 2);
        PlayerPrefs.SetInt("COMPLETE_COLOR_BONUS", 1);
        play.Do("tap MyPageButton");

        Assert.Equal("Taro", Play.Text("NameText"));
        Assert.Equal("総合戦績   8 勝 3 敗 ", Play.Text("TotalBattleRecordText"));
        Assert.Equal("賞金総額  150000 M ", Play.Text("TotalPrizeText"));
        // 8 wins in 11 battles is a 72% rate.
        Assert.Equal("B級  Blonze Digger", Play.Text("RankText"));
        // Black is no target: no start, the bonus counts instead of the record.
        Assert.False(Play.Shown("GameStart"));
        Assert.False(Play.Shown("BattleRecordText"));
        Assert.Equal("全色ボーナス  2 回", Play.Text("AllColorBonusText"));
        Assert.Equal("同色ボーナス  1 回", Play.Text("CompleteColorBonusText"));

        // Red shows GameStart and its own record from WIN1 and LOSE1 in place of the bonus counts.
        play.Do("tap NextButton");
        Assert.True(Play.Shown("GameStart"));
        Assert.False(Play.Shown("AllColorBonusText"));
        Assert.Equal("戦績   2 勝 1 敗 ", Play.Text("BattleRecordText"));
        Assert.Equal("200M", Play.Text("MoneyText"));

        // From red, two steps back go to 0 and then wrap to 5; one step forward from 5 wraps to 0,
        // whose money text is negative.
        play.Do("tap BeforeButton");
        play.Do("tap BeforeButton");
        Assert.Equal(5, SelectColor.player_color);
        Assert.Equal("100M", Play.Text("MoneyText"));
        play.Do("tap NextButton");
        Assert.Equal(0, SelectColor.player_color);
        Assert.Equal("-200M", Play.Text("MoneyText"));
    }
}
