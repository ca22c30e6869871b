// The host's scenes: each is built in code with only the objects that its scripts look up, by their
// exact names and with the components they ask for, and the buttons that call the scripts' methods.
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class Host
{
    void Register()
    {
        // Each builder only stores a closure in Engine.Scenes; nothing is built until Engine.Load
        // runs it, which happens after the old scene's objects have been dropped.
        Build("Top", () =>
        {
            Top top = Script<Top>("Top");
            // A button is a bare object with no components: Host.Tap finds it in taps and calls
            // the script method directly, rather than sending OnClick.
            Button("StartButton", top.GetStartButtonDown);
            Button("TutorialButton", top.GetTutorialButtonDown);
            Button("MyPageButton", top.GetMyPageButtonDown);
            Button("TutorialGameButton", top.GetTutorialGameButtonDown);
        });
        Build("Tutorial", () =>
        {
            Tutorial tutorial = Script<Tutorial>("Tutorial");
            Button(Text("MessageText"), tutorial.OnClick);
            // The "type" command takes the first shown object with an InputField, sets its text
            // and sends InputLogger to that object's scripts, so InputManager must sit on this
            // same object.
            GameObject field = Make("InputField");
            field.AddComponent<InputField>();
            field.AddComponent<InputManager>();
        });
        Build("Rule", () =>
        {
            Rule rule = Script<Rule>("Rule");
            // Sounds adds one AudioSource per clip, in argument order, which is the order that
            // GetComponents<AudioSource>() gives them back.
            Sounds(rule.gameObject, "dig", "appraisal", "burial", "levelling");
            // Unlike the Tutorial's field, this one has no InputManager beside it.
            Make("InputField").AddComponent<InputField>();
            Button("BackMyPage", rule.GetMyPageButtonDown);
            Button(Text("MessageText"), rule.OnClick);
            Texts("TitleText", "ActionText");
            Images("ActionImage", "MainImage");
            for (int i = 1; i <= 17; i++)
            {
                Image("CardImage" + i);
            }
        });
        Build("PlayImage", () =>
        {
            PlayImage play = Script<PlayImage>("PlayImage");
            Images("TutorialImage", "FakenImage", "FingerImage");
            Button(Text("MessageText"), play.OnClick);
            Button("BackMyPage", play.GetMyPageButtonDown);
        });
        // One builder serves two scene names, so MyPage and SelectColor build identical objects.
        Action myPage = () =>
        {
            SelectColor select = Script<SelectColor>("SelectColor");
            for (int i = 1; i <= 12; i++)
            {
                Image("Target" + i);
            }
            Images("Select_Target", "X_Mark");
            Texts("MoneyText", "NameText", "TotalBattleRecordText", "BattleRecordText", "TotalPrizeText", "RankText", "AllColorBonusText", "CompleteColorBonusText");
            Button("GameStart", select.GetStartButtonDown);
            Button("HowToPlayButton", select.GetHowToPlayButtonDown);
            Button("RuleButton", select.GetRuleButtonDown);
            Button("GemListButton", select.GetGemListButtonDown);
            Button("NextButton", select.GetNextButtonDown);
            Button("BeforeButton", select.GetBeforeButtonDown);
        };
        Build("MyPage", myPage);
        Build("SelectColor", myPage);
        Build("GameScene", () =>
        {
            GameMaster master = Script<GameMaster>("GameMaster");
            // The prefab is set while the scene is built, before the first frame runs GameMaster's
            // Start.
            master.CardPrefab = CardPrefab<DragTest>();
            Table();
            for (int i = 1; i <= 8; i++)
            {
                // Yama1 to Yama8 each get a Renderer of their own.
                Make("Yama" + i).AddComponent<Renderer>();
            }
            Images("PlayerImage", "EnemyImage");
            Texts("PlayerNameText", "EnemyNameText", "RoundInfoText", "CostInfoText", "PlayerTurnText", "EnemyTurnText", "PlayerMoneyText", "EnemyMoneyText");
            Make("CardChangeButton").AddComponent<CardChange>();
            Sounds(Script<ActionSE>("ActionSE").gameObject, "se");
            Make("DeleteObject").AddComponent<DeleteObject>();
        });
        Build("GameResult", () =>
        {
            GameResult result = Script<GameResult>("GameResult");
            Sounds(result.gameObject, "win", "lose", "gain", "penalty");
            Texts("PlayerNameText", "EnemyNameText");
            Images("PlayerImage", "EnemyImage");
            // ResultImage is the Canvas's child, so it is shown only while the Canvas is active.
            Image("ResultImage", Make("Canvas"));
            for (int i = 1; i <= 8; i++)
            {
                // This makes PlayerCard1, EnemyCard1 and so on through PlayerCard8 and EnemyCard8.
                Images("PlayerCard" + i, "EnemyCard" + i);
            }
            Images("PlayerTarget", "EnemyTarget");
            Texts("PlayerMoneyText", "EnemyMoneyText", "AddMoneyText");
            Button("ResultButton", result.GetResultButtonDown);
        });
        Build("GameTutorial", () =>
        {
            TutorialMaster master = Script<TutorialMaster>("TutorialMaster");
            master.CardPrefab = CardPrefab<DragTutorial>();
            Table();
            Button(Text("MessageText"), master.OnClick);
            Images("TouchImage", "FingerImage");
            Texts("PlayerNameText", "RoundInfoText", "CostInfoText", "PlayerTurnText", "EnemyTurnText", "PlayerMoneyText", "EnemyMoneyText");
            Make("CardChangeButton").AddComponent<CardChangeTutorial>();
        });
    }

    void Build(string name, Action build)
    {
        // A second Build under the same name replaces the first; the wrapper clears taps before
        // building, so a tap can't reach a button of the scene that was left.
        Engine.Scenes[name] = () =>
        {
            taps.Clear();
            build();
        };
    }

    /// <summary>
    /// What the two card scenes share: the camera 10 units above the cards' table height, and the
    /// action picture Canvas/Panel/Image with the UIController that hides it.
    /// </summary>
    static void Table()
    {
        // At y 12.2, with the cards' table 10 units below at y 2.2, the depth of 10 that the drag
        // scripts pass to ScreenToWorldPoint lands on the table; Camera.main picks the first shown
        // object with a Camera.
        Make("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0f, 12.2f, 0f);
        // The nesting lets Find walk the path Canvas/Panel/Image from the root Canvas.
        Image("Image", Make("Panel", Make("Canvas")));
        Script<UIController>("UIController");
    }

    /// <summary>A card kept outside the scene: Find does not see it and it does not run.</summary>
    static GameObject CardPrefab<T>() where T : Component
    {
        GameObject card = Make("Card");
        // Make registered the card in Engine.Objects; taking it out keeps Frame from starting or
        // updating its scripts and Find from seeing it, while clones made from it are new objects
        // that register themselves.
        Engine.Objects.Remove(card);
        card.AddComponent<Renderer>();
        card.AddComponent<Card>();
        card.AddComponent<T>();
        // Here levelling comes before burial, the opposite of the Rule scene's order.
        Sounds(card, "dig", "appraisal", "levelling", "burial");
        return card;
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        // A null parent leaves the object at the root.
        o.transform.parent = parent?.transform;
        return o;
    }

    static T Script<T>(string name) where T : MonoBehaviour
    {
        return Make(name).AddComponent<T>();
    }

    static GameObject Text(string name)
    {
        GameObject o = Make(name);
        o.AddComponent<Text>();
        return o;
    }

    static void Texts(params string[] names)
    {
        Array.ForEach(names, name => Text(name));
    }

    static GameObject Image(string name, GameObject parent = null)
    {
        GameObject o = Make(name, parent);
        o.AddComponent<Image>();
        o.AddComponent<RectTransform>();
        return o;
    }

    static void Images(params string[] names)
    {
        Array.ForEach(names, name => Image(name));
    }

    static void Sounds(GameObject o, params string[] clips)
    {
        foreach (string clip in clips)
        {
            // Each clip is named only, so AudioSource.PlayOneShot can print that name.
            o.AddComponent<AudioSource>().clip = new AudioClip { name = clip };
        }
    }

    void Button(string name, Action click)
    {
        Button(Make(name), click);
    }

    void Button(GameObject o, Action click)
    {
        // A later call with the same object replaces its handler.
        taps[o] = click;
    }
}
